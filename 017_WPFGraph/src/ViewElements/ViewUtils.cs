using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WPFGraph.Interface;
using WPFGraph.Model;

namespace WPFGraph.ViewElements
{
    /// <summary>
    /// Вспомогательные методы и методы расширения
    /// </summary>
    public static class ViewUtils
    {
        // + ЭКСТЕНШИН МЕТОДЫ КЛАССА WPF *******************************************************************************************
        /// <summary>
        /// Свойство - Коллекция стилей
        /// </summary>
        public static ResourceDictionary WPFGraphResourceDictionary = new ResourceDictionary() { Source = new Uri("/WPFGraph;component/Themes/Generic.xaml", UriKind.RelativeOrAbsolute) };



        #region Ctrl Shift Down Detected

        /// <summary>
        /// Свойство - Нажата клавиша Ctrl
        /// </summary>
        public static bool IsControlDown
        {
            get
            {
                return (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl));
            }
        }
        /// <summary>
        /// Свойство - Нажата клавиша Shift
        /// </summary>
        public static bool IsShiftDown
        {
            get
            {
                return (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift));
            }
        }
        #endregion


        #region Методы расширения для Элементов UIElement
        #region Методы расширения - UIElement - Размеры и Координаты
        /// <summary>
        /// Метод расширения - Дать позицию контрола относительно другого контрола
        /// </summary>
        /// <param name="element">Параметр - Контрол</param>
        /// <param name="relativeTo">Параметр - относительно чего(если не указывать, то берется родительский контрол)</param>
        /// <param name="isUpdateLayout">Параметр - обновлять ли макет</param>
        /// <returns>Результат - позиция</returns>
        public static Point TranslatePoint(this UIElement element, UIElement relativeTo = null, bool isUpdateLayout = false)
        {
            Point pointRelativeTo = new Point();
            if (element != null)
            {
                // With no reference element, the visual parent is used; the result is relative to
                // that parent.
                if (relativeTo == null && element is FrameworkElement)
                {
                    relativeTo = System.Windows.Media.VisualTreeHelper.GetParent(element) as UIElement;
                }
                if (isUpdateLayout)
                {
                    // Forces layout first so that positions reflect changes made since the last
                    // layout pass.
                    element.UpdateLayout();
                }
                pointRelativeTo = element.TranslatePoint(pointRelativeTo, relativeTo);
            }
            return pointRelativeTo;
        }
        /// <summary>
        /// Метод расширения - Отдать расчитанные размеры UIElement
        /// </summary>
        /// <param name="element">Параметр - UIElement</param>
        /// <param name="isUpdateLayout">Параметр - обновлять ли макет</param>
        /// <returns>Результат - размеры</returns>
        public static Size GetCalcSize(this UIElement element, bool isUpdateLayout = false)
        {
            if (element != null)
            {
                if (isUpdateLayout)
                {
                    element.UpdateLayout();
                }
                // Measuring with infinite room gives the natural size; this measure call
                // overwrites the DesiredSize of the last layout.
                element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                return element.DesiredSize;
            }
            return new Size(0, 0);
        }
        /// <summary>
        /// Метод расширения - Дать размер пиксела для TextBlock
        /// </summary>
        /// <param name="element">Параметр - TextBlock</param>
        /// <param name="width">Ширина</param>
        /// <param name="height">Высота</param>
        /// <returns>Результат - размеры</returns>
        public static Size GetOnePointToPixcelSize(this TextBlock element, double width = double.PositiveInfinity, double height = double.PositiveInfinity)
        {
            // Measures the text at font sizes 1 and 2; the difference is the size added per font
            // unit, for example 14.6 − 7.3 = 7.3 wide.
            if (element != null)
            {
                double prevFontSize = element.FontSize;
                // разрешение в 1 пиксель
                element.FontSize = 1;
                element.Measure(new Size(width, height));
                Size firstSize = element.DesiredSize;

                // разрешение в 2 пиксель
                element.FontSize = 2;
                element.Measure(new Size(width, height));
                Size secondSize = element.DesiredSize;
                // The original font size is restored, but the element remains measured at size 2
                // until the next layout pass.
                element.FontSize = prevFontSize;

                double w = secondSize.Width - firstSize.Width;
                // A difference of zero or less is replaced by 1 so that callers can divide by it.
                if (w <= 0)
                {
                    w = 1;
                }
                double h = secondSize.Height - firstSize.Height;
                if (h <= 0)
                {
                    h = 1;
                }
                return new Size(w, h);
            }
            return new Size(1, 1);
        }

        #endregion
        #region Методы расширения - Работа с матрицей элементов
        /// <summary>
        /// Метод расширения - Дать группу движения объекта
        /// </summary>
        /// <param name="x">Координата X</param>
        /// <param name="y">Кооардината Y</param>
        /// <param name="rotateAngle">Угол вращения</param>
        /// <param name="centerX">Центр вращения по X</param>
        /// <param name="centerY">Центр вращения по Y</param>
        /// <returns>Результат - группа</returns>
        public static TransformGroup GetTransformGroup(this double x, double y, double rotateAngle = 0, double centerX = 0, double centerY = 0)
        {
            TransformGroup tmp = new TransformGroup();
            // The offset is rounded down to whole units, so 10.7 becomes 10 and −0.5 becomes −1.
            tmp.Children.Add(new TranslateTransform(Math.Floor(x), Math.Floor(y)));

            // A rotation is added only for a non-zero angle, and it comes after the translation.
            if (rotateAngle != 0)
            {
                tmp.Children.Add(new RotateTransform(rotateAngle, centerX, centerY));
            }
            return tmp;
        }
        /// <summary>
        /// Метод расширения - Трансформировать элемент
        /// </summary>
        /// <param name="element">Параметр - Визуальный элемент</param>
        /// <param name="x">Координата X</param>
        /// <param name="y">Кооардината Y</param>
        /// <param name="rotateAngle">Угол вращения</param>
        /// <param name="centerX">Центр вращения по X</param>
        /// <param name="centerY">Центр вращения по Y</param>
        /// <param name="isUpdateLayout">Параметр - обновлять ли макет</param>
        public static void TransformGroup(this UIElement element, double x, double y, double rotateAngle = 0, double centerX = 0, double centerY = 0, bool isUpdateLayout = true)
        {
            if (element != null)
            {
                // Replaces any RenderTransform the element had before.
                element.RenderTransform = GetTransformGroup(x, y, rotateAngle, centerX, centerY);
                if (isUpdateLayout)
                {
                    element.UpdateLayout();
                }
            }
        }
        #endregion
        #endregion

        #region Методы расширения для Визуального Графа WPF
        /// <summary>
        /// Расширение метода - Дать ВИЗУАЛЬНЫЕ КОМПОНЕНТЫ ВИЗУАЛЬНОГО ЭЛЕМЕНТА
        /// </summary>
        /// <param name="element">Параметр - Визуальный элемент графа WPF</param>
        /// <param name="flatElements">Результат Выходной параметр - Плоская структура всех UIElement</param>
        /// <param name="isAutoChildrenControl">Нужно ли автоматически откладывать дочерние элементы в контрол</param>
        /// <returns>Результат - UIElement управляющий этим уелементом</returns>
        public static FrameworkElement[] GetUIElements(this IVisualEntity element, out FrameworkElement[] flatElements, bool isAutoChildrenControl = true)
        {
            List<FrameworkElement> retu = new List<FrameworkElement>();
            List<FrameworkElement> flatElementsL = new List<FrameworkElement>();
            // The range test must come first; a time range entity is presumably also a time
            // entity, which would send it into the wrong branch.
            if (element is VisualTimeRangeEntity)
            {
                // диапазон времени
                retu.Add(new VisualTimeRangeEntityControl(element as IVisualTimeRangeEntity, element.VisualElement, true));
            }
            else if (element is VisualTimeEntity)
            {
                // время
                retu.Add(new VisualTimeEntityControl(element as IVisualTimeEntity, element.VisualElement, true));
            }
            else if (element is VisualEntity)
            {
                // компонента
                retu.Add(new VisualEntityControl(element, element.VisualElement, true));
            }
            // An unknown entity type gives an empty result, and its children are not visited.
            if (retu.Any() && element.Children != null)
            {
                ObservableCollection<FrameworkElement> flatElementsChilds = new ObservableCollection<FrameworkElement>();
                foreach (var item in element.Children.Cast<IVisualEntity>())
                {
                    FrameworkElement[] flatItems = null;
                    var chhelems = item.GetUIElements(out flatItems, isAutoChildrenControl);
                    if (chhelems != null)
                    {
                        // The flat list keeps every descendant control even when the children are
                        // also placed inside the parent control.
                        flatElementsL.AddRange(flatItems);
                        foreach (var chhelem in chhelems)
                        {
                            flatElementsChilds.Add(chhelem);
                        }
                    }
                }
                if (flatElementsChilds.Any())
                {
                    // Children either go into the parent control's Vertices, are split by type
                    // into range and content lists, or are returned as siblings after the parent.
                    if (retu.First() is IVisualEntityChildren && isAutoChildrenControl)
                    {
                        // Дочерние элементы автоматически избавляемся от контрола
                        if (((IVisualEntityChildren)retu.First()).Vertices == null)
                        {
                            ((IVisualEntityChildren)retu.First()).Vertices = flatElementsChilds;
                        }
                        else
                        {
                            // + Добавление в контрол
                            foreach (var ch in flatElementsChilds)
                            {
                                ((IVisualEntityChildren)retu.First()).Vertices.Add(ch);
                            }
                            // - Добавление в контрол
                        }
                    }
                    else if (retu.First() is VisualTimeRangeEntityControl && isAutoChildrenControl)
                    {
                        // Дочерние элементы автоматически избавляемся от контрола (здесь сначала идет диапазон)
                        var retuS = retu.First() as VisualTimeRangeEntityControl;
                        foreach (var ch in flatElementsChilds)
                        {
                            if (ch is VisualTimeRangeEntityControl)
                            {
                                retuS.ChildrenRange.Add(ch as VisualTimeRangeEntityControl);
                            }
                            else
                            {
                                retuS.ChildrenContent.Add(ch);
                            }
                        }
                    }
                    else
                    {
                        retu.AddRange(flatElementsChilds);
                    }
                }
            }

            // Добавляем свои контролы в этот массив
            flatElementsL.InsertRange(0, retu);

            // Distinct removes controls that reach the list more than once, keeping the first
            // occurrence.
            flatElements = flatElementsL.Distinct().ToArray();
            return retu.ToArray();
        }
        /// <summary>
        /// Расширение метода - Дать индекс по отсортированному типу
        /// </summary>
        /// <param name="element">Параметр - Графический компонет WPF</param>
        /// <returns>Результат - Индекс по отсортированному типу</returns>
        public static int GetIdSorted(this FrameworkElement element)
        {
            // Sort key: ranges first, then links, times, plain entities; any other type goes last
            // with 999.
            int retu = 999;
            if (element is VisualTimeRangeEntityControl)
            {
                retu = 0;
            }
            else if (element is VisualEntityRelationControl)
            {
                retu = 1;
            }
            else if (element is VisualTimeEntityControl)
            {
                retu = 2;
            }
            else if (element is VisualEntityControl)
            {
                retu = 3;
            }
            return retu;
        }
        #endregion
    }
}
