/*
 * Settings form for the host plugin. It loads each parameter into a control and writes a
 * DefaultSettings value back to the store for any key that is missing. After that, it pushes every
 * edit straight into the same store. A BoxSize helper built from the price scale holds the
 * box-size type, box size and both offsets, supplies their text and allowed range, and is kept in
 * step with the text boxes. Validating handlers mark out-of-range numbers and cancel the focus
 * change, and handlers only write to the store after m_params is assigned at the end of the
 * constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Renko;
using CustomResolutionsTypes;
using CustomResolutionsTypes.Controls;

namespace FlexRenko
{
    public partial class PluginSettingsPanel : Form
    {
        /// <summary>
        /// Null until the end of the constructor, so change handlers fired while the controls are
        /// being filled do not write back; it stays null if the constructor received no parameters.
        /// </summary>
        private IParams m_params = null;
        private IPriceScale m_priceScale = null;

        /// <summary>
        /// Converts values between box-size types and supplies box size and offset text, plus the
        /// Min/Max range used by validate_box_size.
        /// </summary>
        private Renko.BoxSize m_boxSize;
        /// <summary>
        /// Shows per-control error text; its error count is used to show only one offset error at a
        /// time.
        /// </summary>
        private CustomResolutionsTypes.Controls.mcErrorProvider m_mcErrorProvider;

        /// <summary>
        /// Constructor
        /// </summary>
        public PluginSettingsPanel(IParams _params, IPriceScale priceScale)
        {
            // The names go into a static dictionary shared by every panel, so each Add is guarded
            // against a duplicate-key exception when a second panel is built. They must be present
            // before the combos are filled, because GetBoxSizeTypesName and Inputs read this
            // dictionary.
            if (!DefaultSettings.DictLocalizeNames.ContainsKey("Close"))
            {
                DefaultSettings.DictLocalizeNames.Add("Close", FlexRenko.Properties.Resources.Close);
            }
            if (!DefaultSettings.DictLocalizeNames.ContainsKey("OHLC"))
            {
                DefaultSettings.DictLocalizeNames.Add("OHLC", FlexRenko.Properties.Resources.OHLC);
            }
            if (!DefaultSettings.DictLocalizeNames.ContainsKey("FixedPrice"))
            {
                DefaultSettings.DictLocalizeNames.Add("FixedPrice", FlexRenko.Properties.Resources.FixedPrice);
            }
            if (!DefaultSettings.DictLocalizeNames.ContainsKey("Percent"))
            {
                DefaultSettings.DictLocalizeNames.Add("Percent", FlexRenko.Properties.Resources.Percent);
            }
            if (!DefaultSettings.DictLocalizeNames.ContainsKey("Points"))
            {
                DefaultSettings.DictLocalizeNames.Add("Points", FlexRenko.Properties.Resources.Points);
            }

            m_priceScale = priceScale;
            // Must exist before any SelectedIndex assignment below, because
            // BoxSizeTypeCombo_SelectedIndexChanged uses it.
            m_boxSize = new BoxSize(priceScale);

            InitializeComponent();

            m_mcErrorProvider = new mcErrorProvider();

            // The same key filter serves all three numeric edits; the Validating handlers are
            // attached here rather than in the designer code.
            BoxSizeEdit.KeyPress += TxtBoxEdit_KeyPress;
            BoxSizeEdit.CausesValidation = true;
            BoxSizeEdit.Validating += BoxSizeEdit_Validating;

            TrendOffsetEdit.KeyPress += TxtBoxEdit_KeyPress;
            TrendOffsetEdit.CausesValidation = true;
            TrendOffsetEdit.Validating += TrendOffsetEdit_Validating;

            ReversalOffsetEdit.KeyPress += TxtBoxEdit_KeyPress;
            ReversalOffsetEdit.CausesValidation = true;
            ReversalOffsetEdit.Validating += ReversalOffsetEdit_Validating;

            // Unknown gets no entry, so combo positions follow the remaining enum values in
            // declaration order and are looked up by name, not by enum value.
            foreach (EBoxSizeType type in Enum.GetValues(typeof(EBoxSizeType)))
            {
                if (type != EBoxSizeType.Unknown)
                {
                    BoxSizeTypeCombo.Items.Add(DefaultSettings.GetBoxSizeTypesName(type));
                }
            }
            // Inputs lists Close then OHLC, matching the 0/1 mapping of InputType2Index and
            // Index2InputType.
            foreach (string input in DefaultSettings.Inputs)
            {
                InputTypeCombo.Items.Add(input);
            }

            // Without parameters the controls keep their designer state and no handler ever writes
            // to a store.
            if (_params != null)
            {
                object val = null;
                _params.GetValue((int)EParamType.InputType, out val);
                if (val != null)
                {
                    InputTypeCombo.SelectedIndex = DefaultSettings.InputType2Index((EInputType)val);
                }
                else
                {
                    _params.SetValue((int)EParamType.InputType, (int)DefaultSettings.InputType);
                    InputTypeCombo.SelectedIndex = DefaultSettings.InputType2Index(DefaultSettings.InputType);
                }

                // The box size type is selected before the box size text is set, because selecting
                // it fires a handler that overwrites all three edits from m_boxSize.
                _params.GetValue((int)EParamType.BoxSizeType, out val);
                if (val != null)
                {
                    // A stored type that has no combo entry, such as Unknown, whose name is an
                    // empty string, falls back to the first entry.
                    if (BoxSizeTypeCombo.Items.Contains(DefaultSettings.GetBoxSizeTypesName((EBoxSizeType)val)))
                    {
                        BoxSizeTypeCombo.SelectedIndex = BoxSizeTypeCombo.Items.IndexOf(DefaultSettings.GetBoxSizeTypesName((EBoxSizeType)val));
                    }
                    else
                    {
                        BoxSizeTypeCombo.SelectedIndex = 0;
                    }
                }
                else
                {
                    _params.SetValue((int)EParamType.BoxSizeType, (int)DefaultSettings.BoxSizeType);
                    if (BoxSizeTypeCombo.Items.Contains(DefaultSettings.GetBoxSizeTypesName(DefaultSettings.BoxSizeType)))
                    {
                        BoxSizeTypeCombo.SelectedIndex = BoxSizeTypeCombo.Items.IndexOf(DefaultSettings.GetBoxSizeTypesName(DefaultSettings.BoxSizeType));
                    }
                    else
                    {
                        BoxSizeTypeCombo.SelectedIndex = 0;
                    }
                }

                // Setting this text fires BoxSizeEdit_TextChanged, which zeroes both offset edits
                // when the value is in range, so the offsets must be loaded after it.
                _params.GetValue((int)EParamType.BoxSize, out val);
                if (val != null)
                {
                    double dBoxSize = (double)val;
                    BoxSizeEdit.Text = dBoxSize.ToString();
                }
                else
                {
                    _params.SetValue((int)EParamType.BoxSize, DefaultSettings.BoxSize);
                    BoxSizeEdit.Text = DefaultSettings.BoxSize.ToString();
                }

                _params.GetValue((int)EParamType.ShowWick, out val);
                if (val != null)
                {
                    ShowWickCheck.Checked = (bool)val;
                }
                else
                {
                    _params.SetValue((int)EParamType.ShowWick, DefaultSettings.ShowWick);
                    ShowWickCheck.Checked = DefaultSettings.ShowWick;
                }

                _params.GetValue((int)EParamType.ShowPhantomBars, out val);
                if (val != null)
                {
                    ShowPhantomCheck.Checked = (bool)val;
                }
                else
                {
                    _params.SetValue((int)EParamType.ShowPhantomBars, DefaultSettings.ShowPhantomBars);
                    ShowPhantomCheck.Checked = DefaultSettings.ShowPhantomBars;
                }

                // Real open is offered only with wicks; when wicks are off the box is cleared
                // without reading or writing the stored ShowRealOpen value.
                ShowRealOpenCheck.Enabled = ShowWickCheck.Checked;
                if (ShowRealOpenCheck.Enabled)
                {
                    _params.GetValue((int)EParamType.ShowRealOpen, out val);
                    if (val != null)
                    {
                        ShowRealOpenCheck.Checked = (bool)val;
                    }
                    else
                    {
                        _params.SetValue((int)EParamType.ShowRealOpen, DefaultSettings.ShowRealOpen);
                        ShowRealOpenCheck.Checked = DefaultSettings.ShowRealOpen;
                    }
                }
                else
                {
                    ShowRealOpenCheck.Checked = false;
                }

                _params.GetValue((int)EParamType.NewBarWhenExceeded, out val);
                if (val != null)
                {
                    ClassicCheck.Checked = (bool)val;
                }
                else
                {
                    _params.SetValue((int)EParamType.NewBarWhenExceeded, DefaultSettings.NewBarWhenExceeded);
                    ClassicCheck.Checked = DefaultSettings.NewBarWhenExceeded;
                }

                // A missing offset is stored as 0.0 and shown as "0"; the reversal offset below
                // does the same.
                _params.GetValue((int)EParamType.TrendOffset, out val);
                if (val != null)
                {
                    double dOffset = (double)val;
                    TrendOffsetEdit.Text = dOffset.ToString();
                }
                else
                {
                    _params.SetValue((int)EParamType.TrendOffset, 0.0);
                    TrendOffsetEdit.Text = "0";
                }

                _params.GetValue((int)EParamType.ReversalOffset, out val);
                if (val != null)
                {
                    double dOffset = (double)val;
                    ReversalOffsetEdit.Text = dOffset.ToString();
                }
                else
                {
                    _params.SetValue((int)EParamType.ReversalOffset, 0.0);
                    ReversalOffsetEdit.Text = "0";
                }

                // The real-price-only trend option is offered only while phantom bars are off, the
                // same rule ShowPhantomCheck_CheckedChanged applies later.
                ShowTrendRealPriceOnlyCheck.Enabled = !ShowPhantomCheck.Checked;
                if (ShowTrendRealPriceOnlyCheck.Enabled)
                {
                    _params.GetValue((int)EParamType.ShowTrendRealPriceOnly, out val);
                    if (val != null)
                    {
                        ShowTrendRealPriceOnlyCheck.Checked = (bool)val;
                    }
                    else
                    {
                        _params.SetValue((int)EParamType.ShowTrendRealPriceOnly, DefaultSettings.ShowTrendRealPriceOnly);
                        ShowTrendRealPriceOnlyCheck.Checked = DefaultSettings.ShowTrendRealPriceOnly;
                    }
                }
                else
                {
                    ShowTrendRealPriceOnlyCheck.Checked = false;
                }

                // Assigned last so that from here on every handler writes its control's value into
                // the store.
                m_params = _params;
            }
        }

        /// <summary>
        /// Processes Windows messages.
        /// </summary>
        /// <remarks>
        /// Обрабатывает сообщения Windows.
        /// </remarks>
        /// <param name="m">The Windows
        /// <see cref="System.Windows.Forms.Message"/> to process.
        /// </param>
        /// <seealso cref="System.Windows.Forms.Control.WndProc"/>
        protected override void WndProc(ref Message m)
        {
            const int WM_SETTINGBACKCOLOR = 0x040A;  // Message not defined by Microsoft. This alias is for informational purposes only

            // WParam carries a color with red in the lowest byte, green in the next and blue in
            // the third; for example, 0x00336699 gives R 0x99, G 0x66 and B 0x33. The form takes
            // it as its background, and every message still goes on to the base handler.
            if (m.Msg == WM_SETTINGBACKCOLOR)
            {
                byte R = (byte)((m.WParam.ToInt32() & 0x0000FF) >> 0);
                byte G = (byte)((m.WParam.ToInt32() & 0x00FF00) >> 8);
                byte B = (byte)((m.WParam.ToInt32() & 0xFF0000) >> 16);
                BackColor = System.Drawing.Color.FromArgb(R, G, B);
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Обработчик события
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void InputTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_params != null)
            {
                // Stores the enum as an int: index 0 is Close, and any other index is OHLC.
                m_params.SetValue((int)EParamType.InputType, (int)DefaultSettings.Index2InputType(InputTypeCombo.SelectedIndex));
            }
        }

        /// <summary>
        /// Обработчик события
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void BoxSizeTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The display name of the selected item is passed to m_boxSize, which converts its
            // values to the new type. Box size text is set first, and its handler resets the
            // offsets to zero. The next two lines then replace those zeros with the converted
            // offsets.
            m_boxSize.ChangeType(BoxSizeTypeCombo.Items[BoxSizeTypeCombo.SelectedIndex].ToString());
            BoxSizeEdit.Text = m_boxSize.GetBoxSize();
            TrendOffsetEdit.Text = m_boxSize.GetTrendOffset();
            ReversalOffsetEdit.Text = m_boxSize.GetReversalOffset();

            if (m_params != null)
            {
                // The stored type comes from m_boxSize rather than from the combo index.
                m_params.SetValue((int)EParamType.BoxSizeType, (int)m_boxSize.GetBoxSizeType());
            }
        }

        /// <summary>
        /// Обработчик события
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void ShowWickCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (m_params != null)
            {
                m_params.SetValue((int)EParamType.ShowWick, ShowWickCheck.Checked);
            }

            // Unchecking wicks also unchecks real open, which fires that box's handler and stores
            // false.
            ShowRealOpenCheck.Enabled = ShowWickCheck.Checked;
            if (!ShowRealOpenCheck.Enabled)
            {
                ShowRealOpenCheck.Checked = false;
            }
        }

        /// <summary>
        /// Обработчик события
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void ShowPhantomCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (m_params != null)
            {
                m_params.SetValue((int)EParamType.ShowPhantomBars, ShowPhantomCheck.Checked);
            }

            // Turning phantom bars on clears the real-price-only box, whose own handler then
            // stores false.
            ShowTrendRealPriceOnlyCheck.Enabled = !ShowPhantomCheck.Checked;
            if(!ShowTrendRealPriceOnlyCheck.Enabled)
            {
                ShowTrendRealPriceOnlyCheck.Checked = false;
            }
        }

        /// <summary>
        /// Обработчик события
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void ShowRealOpenCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (m_params != null)
            {
                m_params.SetValue((int)EParamType.ShowRealOpen, ShowRealOpenCheck.Checked);
            }
        }

        /// <summary>
        /// Фильтрация вводимых символов
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void TxtBoxEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, control keys such as Backspace and a single decimal separator of the
            // current culture get through; a second separator, signs and letters are dropped.
            if (e.KeyChar == System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0])
            {
                if ((sender as TextBox).Text.IndexOf(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]) > -1)
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Валидация размера бокса
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void BoxSizeEdit_TextChanged(object sender, EventArgs e)
        {
            // Any accepted box size resets both offsets to 0 in m_boxSize, in the edits and in the
            // store, because an offset must stay below the box size. Text that fails validation
            // leaves the store at its last valid value.
            if (validate_box_size(BoxSizeEdit.Text))
            {
                m_boxSize.ChangeText(BoxSizeEdit.Text);
                m_boxSize.TrendChangeText("0");
                m_boxSize.ReversalChangeText("0");
                TrendOffsetEdit.Text = "0";
                ReversalOffsetEdit.Text = "0";

                if (m_params != null)
                {
                    // double.Parse uses the same current culture as the TryParse in
                    // validate_box_size, so it does not throw on text that passed validation.
                    m_params.SetValue((int)EParamType.BoxSize, double.Parse(BoxSizeEdit.Text));
                    m_params.SetValue((int)EParamType.TrendOffset, 0.0);
                    m_params.SetValue((int)EParamType.ReversalOffset, 0.0);
                }
            }
        }

        /// <summary>
        /// Валидация строки
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void BoxSizeEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool bValidate = validate_box_size(BoxSizeEdit.Text);

            if (!bValidate)
            {
                // A non-empty message marks the control and an empty string clears it; cancelling
                // keeps focus in the edit until the value is fixed.
                m_mcErrorProvider.SetError(BoxSizeEdit, string.Format(FlexRenko.Properties.Resources.ErrorInvalidateParam, m_boxSize.Min(), m_boxSize.Max()));
            }
            else
            {
                m_mcErrorProvider.SetError(BoxSizeEdit, "");
            }

            e.Cancel = !bValidate;
        }

        /// <summary>
        /// Validate box size
        /// </summary>
        /// <param name="str">string value of box size</param>
        /// <returns>result</returns>
        private bool validate_box_size(string str)
        {
            // Accepts the inclusive range m_boxSize.Min() to Max(); empty or unparsable text
            // fails.
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            double dValue = 0.0;
            if (!double.TryParse(str, out dValue))
            {
                return false;
            }
            if (dValue < m_boxSize.Min() || dValue > m_boxSize.Max())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Валидация размера отступа
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void TrendOffsetEdit_TextChanged(object sender, EventArgs e)
        {
            // The offset is checked against the current box size text. A valid value goes to
            // m_boxSize and the store, and an invalid one is not stored.
            if (validate_offset_size(TrendOffsetEdit.Text))
            {
                m_boxSize.TrendChangeText(TrendOffsetEdit.Text);

                if (m_params != null)
                {
                    m_params.SetValue((int)EParamType.TrendOffset, double.Parse(TrendOffsetEdit.Text));
                }
            }
        }

        /// <summary>
        /// Валидация строки
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void TrendOffsetEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool bValidate = validate_offset_size(TrendOffsetEdit.Text);
            // The displayed upper bound is the box size minus 0.0000001, because the allowed range
            // excludes the box size itself; for a box of 10 the message shows 0 to 9.9999999.
            double dOffset = 0.0;
            if (double.TryParse(BoxSizeEdit.Text, out dOffset))
            {
                if (dOffset > 0.0)
                {
                    dOffset -= 0.0000001;
                }
            }

            // The message appears only when the box size is valid and no control is already
            // marked, so a box-size error is shown first. The focus change is still cancelled when
            // the message is suppressed.
            if (!bValidate && validate_box_size(BoxSizeEdit.Text) && m_mcErrorProvider.CountErrors == 0)
            {
                m_mcErrorProvider.SetError(TrendOffsetEdit, string.Format(FlexRenko.Properties.Resources.ErrorInvalidateParam, 0.0, dOffset));
            }
            else
            {
                m_mcErrorProvider.SetError(TrendOffsetEdit, "");
            }

            e.Cancel = !bValidate;
        }

        /// <summary>
        /// Validate offset size
        /// </summary>
        /// <param name="str">string value of offset</param>
        /// <returns>result</returns>
        private bool validate_offset_size(string str)
        {
            // A valid offset satisfies 0 <= value < box size; with a box of 10, 9.5 passes and 10
            // fails. If the box size text does not parse, every offset fails.
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }

            double dValue = 0.0;
            if (!double.TryParse(str, out dValue))
            {
                return false;
            }

            double dBoxSize = 0.0;
            if (!double.TryParse(BoxSizeEdit.Text, out dBoxSize))
            {
                return false;
            }

            if ((dValue < 0.0) || (dValue >= dBoxSize))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Валидация размера отступа
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void ReversalOffsetEdit_TextChanged(object sender, EventArgs e)
        {
            // Same flow as the trend offset: only values that pass validate_offset_size reach
            // m_boxSize and the store.
            if (validate_offset_size(ReversalOffsetEdit.Text))
            {
                m_boxSize.ReversalChangeText(ReversalOffsetEdit.Text);

                if (m_params != null)
                {
                    m_params.SetValue((int)EParamType.ReversalOffset, double.Parse(ReversalOffsetEdit.Text));
                }
            }
        }

        /// <summary>
        /// Валидация строки
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void ReversalOffsetEdit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Uses the same bound and the same one-error-at-a-time rule as
            // TrendOffsetEdit_Validating.
            bool bValidate = validate_offset_size(ReversalOffsetEdit.Text);
            double dOffset = 0.0;
            if (double.TryParse(BoxSizeEdit.Text, out dOffset))
            {
                if (dOffset > 0.0)
                {
                    dOffset -= 0.0000001;
                }
            }

            if (!bValidate && validate_box_size(BoxSizeEdit.Text) && m_mcErrorProvider.CountErrors == 0)
            {
                m_mcErrorProvider.SetError(ReversalOffsetEdit, string.Format(FlexRenko.Properties.Resources.ErrorInvalidateParam, 0.0, dOffset));
            }
            else
            {
                m_mcErrorProvider.SetError(ReversalOffsetEdit, "");
            }

            e.Cancel = !bValidate;
        }

        /// <summary>
        ///  Классическая схема
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void ClassicCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (m_params != null)
            {
                // Stored under NewBarWhenExceeded, which Init reads into m_bNewBarWhenExceeded.
                m_params.SetValue((int)EParamType.NewBarWhenExceeded, ClassicCheck.Checked);
            }
        }

        /// <summary>
        /// Обработчик выставления ShowTrendRealPriceOnly
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Аргументы</param>
        private void ShowTrendRealPriceOnlyCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (m_params != null)
            {
                // This handler also runs when ShowPhantomCheck forces the box off, and then stores
                // false.
                m_params.SetValue((int)EParamType.ShowTrendRealPriceOnly, ShowTrendRealPriceOnlyCheck.Checked);
            }
        }
    }
}
