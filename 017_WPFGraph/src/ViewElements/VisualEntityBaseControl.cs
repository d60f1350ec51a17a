/*
 * Defines the base control for vertex and edge visuals, plus two routed-event argument types used
 * around highlighting. The control receives its data context and visual element in the
 * constructor, exposes its layout and state through dependency properties, and, once its template
 * is applied, caches the element named PART_ControlVisualElement so that ControlVisualElement can
 * return it. HighlightTriggeredEventArgs carries a direction and a Cancel flag that handlers can
 * set. HighlightInfoChangedEventArgs carries the highlight information from before and after a
 * change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WPFGraph.Interface;

namespace WPFGraph.ViewElements
{
    /// <summary>
    /// HighlightをトリガーしようとするときのEventArgs
    /// </summary>
    public class HighlightTriggeredEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Highlightトリガーをキャンセルさせたい場合にtrueを指定
        /// </summary>
        public bool Cancel { get; set; }
        /// <summary>
        /// trueの場合、正常にHighlight状態になる方向へのトリガー
        /// falseの場合、正常にHighlight状態になる方向と反対へのトリガー
        /// </summary>
        public bool IsPositiveTrigger { get; private set; }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HighlightTriggeredEventArgs(RoutedEvent evt, object source, bool isPositiveTrigger)
            : base(evt, source)
        {
            // Cancel starts false; a handler sets it to true to ask that the highlight trigger be
            // cancelled.
            Cancel = false;
            // The direction is fixed at construction because the setter is private, so handlers
            // can read it but not change it.
            IsPositiveTrigger = isPositiveTrigger;
        }
    }

    /// <summary>
    /// HighlightInfoの状態が変化したときのEventArgs
    /// </summary>
    public class HighlightInfoChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// 変更前のハイライト情報オブジェクト
        /// </summary>
        public object OldHighlightInfo { get; private set; }
        /// <summary>
        /// 変更後のハイライト情報オブジェクト
        /// </summary>
        public object NewHighlightInfo { get; private set; }

        /// <summary>
        /// Old and new values are stored as given, without comparing them or checking them for
        /// null.
        /// </summary>
        public HighlightInfoChangedEventArgs(RoutedEvent evt, object source, object oldHighlightInfo, object newHighlightInfo)
            : base(evt, source)
        {
            OldHighlightInfo = oldHighlightInfo;
            NewHighlightInfo = newHighlightInfo;
        }
    }

    /// <summary>
    /// 頂点およびエッジの見た目要素になる基本UserControl
    /// </summary>
    [TemplatePart(Name = PartControlVisualElement, Type = typeof(FrameworkElement))]
    public class VisualEntityBaseControl
        : Control
        , IVisualEntityBaseControl
    {
        /// <summary>
        /// The control template should contain a FrameworkElement with this name; OnApplyTemplate
        /// looks it up by this name.
        /// </summary>
        protected const string PartControlVisualElement = "PART_ControlVisualElement";
        /// <summary>
        /// Stays null until OnApplyTemplate runs, and remains null if the template has no element
        /// with this name or that element is not a FrameworkElement.
        /// </summary>
        protected FrameworkElement _controlVisualElement;

        /// <summary>
        /// ビジュアル要素境界内の空白スペースの Padding プロパティに対して、フォールバック値 (既定値) を定義します。
        /// </summary>
        public static readonly DependencyProperty PaddingVisualElementProperty
            = DependencyProperty.Register("PaddingVisualElement", typeof(Thickness), typeof(VisualEntityBaseControl)
                , new UIPropertyMetadata(new Thickness(0, 0, 0, 0)));
        /// <summary>
        /// 要素境界外の空白スペースの外側に対して、フォールバック値 (既定値) を定義します。
        /// </summary>
        public static readonly DependencyProperty MarginVisualElementProperty
            = DependencyProperty.Register("MarginVisualElement", typeof(Thickness), typeof(VisualEntityBaseControl)
                , new UIPropertyMetadata(new Thickness(0, 0, 0, 0)));
        /// <summary>
        /// 頂点・エッジの見た目要素
        /// </summary>
        public static readonly DependencyProperty VisualElementProperty
            = DependencyProperty.Register("VisualElement", typeof(object), typeof(VisualEntityBaseControl)
                , new UIPropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// 親キャンバス
        /// </summary>
        public static readonly DependencyProperty RootCanvasProperty
            = DependencyProperty.Register("RootCanvas", typeof(GraphCanvas), typeof(VisualEntityBaseControl)
                , new UIPropertyMetadata((PropertyChangedCallback)null));
        /// <summary>
        /// ブラー
        /// </summary>
        public static readonly DependencyProperty IsBlurProperty
            = DependencyProperty.Register("IsBlur", typeof(bool), typeof(VisualEntityBaseControl)
                , new UIPropertyMetadata(false));
        /// <summary>
        /// 論理単位でのマウスオーバー状態を返す
        /// </summary>
        public static readonly DependencyProperty IsLogicalOverProperty
            = DependencyProperty.Register("IsLogicalOver", typeof(bool), typeof(VisualEntityBaseControl)
                , new UIPropertyMetadata(false));

        /// <summary>
        /// ビジュアル要素境界内の空白スペースの Padding プロパティを取得または設定します。
        /// </summary>
        public Thickness PaddingVisualElement
        {
            // Defaults to a zero Thickness on all four sides, as set in the registration metadata.
            get { return (Thickness)GetValue(PaddingVisualElementProperty); }
            set { SetValue(PaddingVisualElementProperty, value); }
        }
        /// <summary>
        /// 要素境界外の空白スペースの外側の Margin プロパティを取得または設定します。
        /// </summary>
        public Thickness MarginVisualElement
        {
            get { return (Thickness)GetValue(MarginVisualElementProperty); }
            set { SetValue(MarginVisualElementProperty, value); }
        }
        /// <summary>
        /// 頂点・エッジの見た目要素
        /// </summary>
        public object VisualElement
        {
            // Holds any object and has no change callback, so replacing it triggers no extra logic
            // in this class.
            get { return GetValue(VisualElementProperty); }
            set { SetValue(VisualElementProperty, value); }
        }
        /// <summary>
        /// 親キャンバスを取得
        /// </summary>
        public GraphCanvas RootCanvas
        {
            // Defaults to null until a GraphCanvas is assigned, because the registration has no
            // default value and no callback.
            get { return (GraphCanvas)GetValue(RootCanvasProperty); }
            set { SetValue(RootCanvasProperty, value); }
        }
        /// <summary>
        /// ブラー
        /// </summary>
        public bool IsBlur
        {
            // Defaults to false through its registration metadata.
            get { return (bool)GetValue(IsBlurProperty); }
            set { SetValue(IsBlurProperty, value); }
        }
        /// <summary>
        /// 論理単位でのマウスオーバー状態を返す
        /// </summary>
        public bool IsLogicalOver
        {
            // Defaults to false; the value is only stored here and is not computed from the mouse
            // position by this class.
            get { return (bool)GetValue(IsLogicalOverProperty); }
            set { SetValue(IsLogicalOverProperty, value); }
        }
        /// <summary>
        /// 見た目の要素を取得する
        /// </summary>
        public FrameworkElement ControlVisualElement { get { return _controlVisualElement; } }

        /// <summary>
        /// DataContext and VisualElement are set before the style key is handled, so they are in
        /// place before a template is applied. Passing isInitBase as false skips the default-style
        /// override entirely.
        /// </summary>
        public VisualEntityBaseControl(object dataContext, object visualElement, bool isInitBase = true)
        {
            this.DataContext = dataContext;
            VisualElement = visualElement;

            if (isInitBase)
            {
                // Reads the current default style key metadata for this type to decide whether the
                // override has already been applied.
                PropertyMetadata pm = FrameworkElement.DefaultStyleKeyProperty.GetMetadata(typeof(VisualEntityBaseControl));
                // WPF rejects a second metadata override for the same type. Because of this check,
                // only a construction that finds the key not yet pointing at
                // VisualEntityBaseControl performs the override, and later instances skip it.
                if ((pm.DefaultValue == null) || (!pm.DefaultValue.Equals(typeof(VisualEntityBaseControl))))
                {
                    // Makes WPF look up the default style keyed by VisualEntityBaseControl, which
                    // is where the template holding PART_ControlVisualElement is expected to come
                    // from.
                    FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(VisualEntityBaseControl),
                                             new FrameworkPropertyMetadata(typeof(VisualEntityBaseControl)));
                }
            }
        }

        /// <summary>
        /// テンプレート内の要素等を取得する
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The "as" cast yields null when the named element is missing or has another type, so
            // ControlVisualElement can be null after the template is applied.
            _controlVisualElement = Template.FindName(PartControlVisualElement, this) as FrameworkElement;
        }
    }
}
