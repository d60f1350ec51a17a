/*
 * Template column that fills the grid's leftover width as a star column but falls back to a fixed
 * MinWidthStretch pixel width with horizontal scrolling when stretching would make it narrower.
 * The first property change after the column has an owner grid looks up the grid's first
 * descendant ScrollViewer and, if one is found, hooks SizeChanged and LayoutUpdated. CheckAutoSize
 * then runs once on the first layout pass and again on every resize.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BrineLia.SimplesWPF;

namespace FTOProxy.Helper
{
    public class DataGridTemplateStretchAutoColumn : DataGridTemplateColumn
    {
        /// <summary>
        /// Defaults to 0.0, which ActualWidth can never be below, so the pixel fallback stays off
        /// until this is set.
        /// </summary>
        public static readonly DependencyProperty MinWidthStretchProperty =
            DependencyProperty.Register("MinWidthStretch", typeof(double), typeof(DataGridTemplateStretchAutoColumn), new UIPropertyMetadata(0.0));

        public double MinWidthStretch
        {
            get { return (double)GetValue(MinWidthStretchProperty); }
            set { SetValue(MinWidthStretchProperty, value); }
        }

        private bool isInit;
        private bool isLayoutInit = false;
        private ScrollViewer scroll;

        /// <summary>
        /// With MinWidthStretch 200 and ActualWidth 150 the column is pinned at 200 px and
        /// scrolling is allowed. At 200 or more it returns to 1* and hides the bar, but only while
        /// no horizontal bar is currently shown.
        /// </summary>
        public void CheckAutoSize()
        {
            if (this.ActualWidth < MinWidthStretch)
            {
                this.Width = new DataGridLength(MinWidthStretch, DataGridLengthUnitType.Pixel);
                scroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            }
            else
            {
                if (scroll.ComputedHorizontalScrollBarVisibility != Visibility.Visible)
                {
                    this.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                    scroll.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                }
            }
        }


        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (!isInit && this.DataGridOwner != null)
            {
                scroll = this.DataGridOwner.Descendants<ScrollViewer>().FirstOrDefault();

                if (scroll != null)
                {
                    isInit = true;

                    this.DataGridOwner.SizeChanged += new System.Windows.SizeChangedEventHandler(DataGridOwner_SizeChanged);
                    this.DataGridOwner.LayoutUpdated += new EventHandler(DataGridOwner_LayoutUpdated);
                }
            }

            base.OnPropertyChanged(e);
        }

        void DataGridOwner_LayoutUpdated(object sender, EventArgs e)
        {
            if (!isLayoutInit)
            {
                CheckAutoSize();
                isLayoutInit = true;
            }
        }

        void DataGridOwner_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            CheckAutoSize();
        }
    }
}
