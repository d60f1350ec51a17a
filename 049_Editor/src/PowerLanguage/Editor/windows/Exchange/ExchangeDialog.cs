using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;

namespace PowerLanguage.Editor.windows.Exchange
{
    /// <summary>
    /// Диалог выбора стратегий, индикаторов и функций для выгрузки
    /// </summary>
    internal partial class ExchangeDialog<TItem> : Form, IExchangeHost
    {
        private readonly TechConfigurator m_configurator;
        private readonly ProtectionConfigurator m_obf_configurator;
        private readonly List<TItem> m_selected;
        private List<ListViewItem> m_VisibleElements;
        private readonly TechItemComparer m_itemComparer;
        private readonly TechCache m_Cache;

        public ExchangeDialog(TechConfigurator _context)
        {
            m_selected = new List<TItem>();
            m_VisibleElements = new List<ListViewItem>();
            // Each step is in its own try so that a failure in one is only traced and the dialog
            // still opens, with the fields of the failed step left unset.
            try
            {
                m_configurator = _context;
                m_itemComparer = new TechItemComparer(this);
                m_Cache = new TechCache(_context);
            }
            catch (Exception ex)
            {
                Trace.TraceError("Ошибка: " + ex.Message);
            }
            try
            {
                // инициализация компонентов формы путем вызыва сгенерированного метода
                InitializeComponent();
                Trace.TraceInformation("Размер диалога {0}, размер клиентской области {1}",this.Size.ToString(),this.ClientSize.ToString());
            }
            catch (Exception ex)
            {
                Trace.TraceError("Ошибка: " + ex.Message);
            }
            try
            {
                // установка текста
                m_configurator.InitColumns(TechList);
                Text = m_configurator.InitialStateCaption;
                TextLabel.Text = m_configurator.AdditionalStateCaption;
                // количество "ключей" в строке с OK
                UpdateTotalTechsInfo();
                // инициализация ImageList меток
                ExchangeDialogImageList.Images.Add(ImageResources.GetStrategyImage());
                ExchangeDialogImageList.Images.Add(ImageResources.GetIndicatorImage());
                ExchangeDialogImageList.Images.Add(ImageResources.GetFunctionImage());
                // The designer sets 24x24; the size is adjusted before the list is attached to
                // TechList so that rows are laid out at the adjusted size.
                Size img_size = ExchangeDialogImageList.ImageSize;
                ImageSizeAdjuster.Adjust(ref img_size);
                ExchangeDialogImageList.ImageSize = img_size;
                TechList.SmallImageList = ExchangeDialogImageList;
                m_obf_configurator = _context as ProtectionConfigurator ?? null;
                checkCompareSource.Visible = IsImport;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Ошибка: " + ex.Message);
            }
            InitObfsList();
        }

        public bool CompareSource 
        { 
            get
            {
                return checkCompareSource.Checked;
            } 
        }

        bool IsImport
        {
            get
            {
                return m_configurator is StudyListLoader;
            }
        }
        
        /// <summary>
        /// Инициализация списка с обфускаторами
        /// </summary>
        void InitObfsList()
        {
            try
            {
                ObfuscatorComboBox.Visible = false;
                ObfuscationCheckBox.Visible = false;
                if (m_obf_configurator == null)
                    return;
                // добавляем обфускаторы
                var lst = m_obf_configurator.ServerItems;
                if (lst.Count <= 0)
                    return;
                foreach (var item in lst)
                {
                    ObfuscatorComboBox.Items.Add(item);
                }
                ObfuscatorComboBox.SelectedIndex = 0;
                ObfuscatorComboBox.Visible = true;
                ObfuscationCheckBox.Visible = true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Ошибка: " + ex.Message);
            }
        }

        public ICollection<TItem> SelectedTechniques
        {
            get { return m_selected; }
        }

        /// <summary>
        /// Инициализирует список технологий
        /// </summary>
        private void InitTechniqueList()
        {
            // Setting each checkbox raises CheckedChanged, which reloads the cache and rebuilds
            // the list; UpdateView then runs once more with all three filters on.
            signalCheckBox.Checked = true;
            IndicatorCheckBox.Checked = true;
            FunctionCheckBox.Checked = true;
            UpdateView();
        }

        /// <summary>
        /// Обновить количество технологий перед отображением
        /// </summary>
        private void UpdateTechView()
        {
            ReloadCache();
            UpdateView();
        }

        /// <summary>
        /// Загрузка диалогового окна
        /// </summary>
        /// <param name="sender">Диалоговое окно</param>
        /// <param name="e"></param>
        private void ExportDialog_Load(object sender, EventArgs e)
        {
            // Order matters: the list must be filled before the counts are read and before the
            // visible items are sorted.
            InitTechniqueList();
            UpdateCheckedInfo();
            SortVisibleItems();
        }

        /// <summary>
        /// Отобразить информацию о выбранных технологичиских элементов
        /// </summary>
        private void UpdateCheckedInfo()
        {
            // Only categories whose filter is ticked get their label updated; an unticked category
            // keeps its last text.
            if (signalCheckBox.Checked == true)
                UpdateCheckedInfo(Configurator.SystemStudies, signalCheckBox, SignalInfo);

            if (IndicatorCheckBox.Checked == true)
                UpdateCheckedInfo(Configurator.Indicators, IndicatorCheckBox, IndicatorInfo);

            if (FunctionCheckBox.Checked == true)
                UpdateCheckedInfo(Configurator.Modules, FunctionCheckBox, FunctionLabel);

            UpdateTotalCheckedTechsInfo();
            AdjustOKButtonEnabless();
        }

        /// <summary>
        /// Обновить информацию о кол-ве выбранных технологичиских элементов
        /// </summary>
        /// <param name="TechColl">Лист технологий, которые проверяются</param>
        /// <param name="_CheckBox">Проверяемый CheckBox</param>
        /// <param name="_Label">Label, кол-ва технологий</param>
        private static void UpdateCheckedInfo(List<TechItem> TechColl, CheckBox _CheckBox, Control _Label)
        {
            int count = TechColl.Count;
            int count_ = TechColl.FindAll(item => item.Selected).Count;
            _Label.Text = count + " (" + count_ + " выбрано)";
            // An empty category disables its filter checkbox and label, so a category with zero
            // items cannot be toggled.
            _CheckBox.Enabled = count > 0;
            _Label.Enabled = count > 0;

        }

        /// <summary>
        /// Перезагрузить данные (формируется список Стратегий, индикаторов...), проверяя какие CheckBox выбраны 
        /// </summary>
        private void ReloadCache()
        {
            m_Cache.ReloadCache(signalCheckBox.Checked, IndicatorCheckBox.Checked, FunctionCheckBox.Checked);
        }


        /// <summary>
        /// Обновление отображения "ключей", которые добавляется в LWS
        /// </summary>
        private void UpdateTotalTechsInfo()
        {
            TotalTechs.Text = TechStatistics.GetAvailableTechsLabel();
            TotalTechs.Text += m_Cache.GetCacheSize();
        }

        private void UpdateTotalCheckedTechsInfo()
        {
            CheckedTechs.Text = TechStatistics.GetCheckedTechsLabel();
            CheckedTechs.Text += m_Cache.GetCheckedStrategiesCacheSize();
        }

        
        /// <summary>
        /// Управление доступностью кнопки "ОК"
        /// </summary>
        private void AdjustOKButtonEnabless()
        {
            // OK stays disabled until at least one item in any category is ticked, including items
            // hidden by the filters, since CheckedTechCount reads the full lists rather than the
            // visible rows.
            Ok.Enabled = CheckedTechCount() > 0;
        }

        /// <summary>
        /// Подсчет выбранных "ключей"
        /// </summary>
        /// <returns>Кол-во выбранных "ключей"</returns>
        private int CheckedTechCount()
        {
            int total = 0;
            total += Configurator.SystemStudies.FindAll(item => item.Selected).Count
                + Configurator.Indicators.FindAll(item => item.Selected).Count
                + Configurator.Modules.FindAll(item => item.Selected).Count;
            return total;
        }

        /// <summary>
        /// Обрабтчик кнопки "ОК" в меню выбора стратегий для "выгрузки"
        /// </summary>
        /// <param name="sender">Кнопка "ОК"</param>
        /// <param name="e"></param>
        private void Ok_Click(object sender, EventArgs e)
        {
            // The result is built only on OK and from the cache's selected elements; each Value
            // must be a TItem or the cast throws. Cancel leaves SelectedTechniques empty.
            foreach (TechItem value in m_Cache.GetSelectedElements())
            {
                m_selected.Add((TItem)value.Value);
            }
            DialogResult = DialogResult.OK;
            Close();
        }


        /// <summary>
        /// Обрабтчик кнопки "CANCEL" в меню выбора стратегий для "выгрузки"
        /// </summary>
        /// <param name="sender">Кнопка "CANCEL"</param>
        /// <param name="e"></param>
        private void Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

       
        /// <summary>
        /// Обрабтчик кнопки "Стратегии" для обновления отображаемых данных
        /// </summary>
        /// <param name="sender">Кнопка "Стратегии"</param>
        /// <param name="e"></param>
        private void signalCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTechView();
        }
        

        /// <summary>
        /// Обрабтчик кнопки "Индикаторы" для обновления отображаемых данных
        /// </summary>
        /// <param name="sender">Кнопка "Индикаторы"</param>
        /// <param name="e"></param>
        private void IndicatorCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTechView();
        }
        /// <summary>
        /// Обрабтчик кнопки "Функции" для обновления отображаемых данных
        /// </summary>
        /// <param name="sender">Кнопка "Функции"</param>
        /// <param name="e"></param>
        private void FunctionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTechView();
        }

        
        /// <summary>
        /// Обрабатывает нажатие на кнопку "Select all"
        /// </summary>
        /// <param name="sender">Кнопка "Select all"</param>
        /// <param name="e"></param>
        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            CheckAllTechniqies(true);
        }

        /// <summary>
        /// Обрабатывает нажатие на кнопку "Clear all"
        /// </summary>
        /// <param name="sender">Кнопка "Clear all"</param>
        /// <param name="e"></param>
        private void ClearAllButton_Click(object sender, EventArgs e)
        {
            CheckAllTechniqies(false);
        }

        
        /// <summary>
        /// Проверить все технологии в списке отображения
        /// </summary>
        /// <param name="_is_checked">Состояние выделения техник</param>
        private void CheckAllTechniqies(bool _is_checked)
        {
            // Marks are changed in the cache and the list is then rebuilt from it, so the checkbox
            // states on screen come from the cache.
            m_Cache.CheckAllTechs(_is_checked);
            UpdateCheckedInfo();
            UpdateView();
        }

        /// <summary>
        /// Контекст для взаимодействия
        /// </summary>
        private TechConfigurator Configurator
        {
            get { return m_configurator; }
        }


        private void TechList_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            try
            {
                m_itemComparer.SetSortColumn(e.Column);
                SortVisibleItems();
            }
            catch (Exception ex)
            {
                Trace.TraceWarning(ex.Message);
            }
        }

        #region Сортировка видимых элементов
        /// <summary>
        /// Отсортировать видимые элементы
        /// </summary>
        private void SortVisibleItems()
        {
            // Re-sorts the list last built by UpdateView; the ListView items are replaced rather
            // than reordered in place.
            m_VisibleElements.Sort(m_itemComparer);
            TechList.Items.Clear();
            TechList.Items.AddRange(m_VisibleElements.ToArray());
            TechList.Invalidate();
        }

        #endregion

        private void TechList_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // OwnerDraw is on, so these handlers must set DrawDefault or the rows and headers
            // would not be drawn at all.
            e.DrawDefault = true;
            return;
        }

        private void TechList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Выбранный сенер
            var curView = (ListView)sender;
            // запомним данные по нажатому элементу
            ListViewItem item = curView.GetItemAt(e.X, e.Y);
            // если не нулевой, делаем невалидным, чтобы перерисовался выделенный
            if (item == null)
                return;
            // Only the clicked row's bounds are repainted; the counts are then refreshed because a
            // double click can toggle the row's checkbox.
            curView.Invalidate(item.Bounds);

            UpdateCheckedInfo();
        }

        private void TechList_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            return;
        }

        private void UpdateObfuscatorComboBox()
        {
            ObfuscatorComboBox.Visible = ObfuscationCheckBox.Checked;
        }

        //Update data (forming a list of Strategies, indicators ... ), checking CheckBox are selected
        private void UpdateView()
        {
            m_VisibleElements = m_Cache.FormListCache();
            TechList.Items.Clear();
            TechList.Items.AddRange(m_VisibleElements.ToArray());
            TechList.Invalidate();
            UpdateObfuscatorComboBox();
        }

        /// <summary>
        /// Every row Tag must be a TechListItemTag, otherwise the cast throws; the sort key is the
        /// item's last modification time.
        /// </summary>
        DateTime extractLocalDt(object obj)
        {
            var tech = (TechListItemTag)obj; 
            return tech.Context.ImportingStudy.LastModify; 
            
        }

        /// <summary>
        /// Returns negative, zero or positive like DateTime.CompareTo, so the earlier change sorts
        /// first.
        /// </summary>
        public int CompareByLastChangeTime(object obj1, object obj2)
        {
            var localDt1 = extractLocalDt(obj1);
            var localDt2 = extractLocalDt(obj2);
            return localDt1.CompareTo(localDt2);
        }

        private void TechList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // The row's check state is written back to its TechItem, because the counts and the
            // final selection are read from the item lists and not from the ListView.
            var item = (TechListItemTag)e.Item.Tag;
            item.Context.Selected = e.Item.Checked;
            UpdateCheckedInfo();
        }

        public bool IsNeedProtectionCode(out string _obf_name)
        {
            // Always sets the out value; it stays empty when protection is not ticked, and
            // otherwise holds the combo box text.
            _obf_name = string.Empty;
            if (ObfuscationCheckBox.Checked == true)
            {
                _obf_name = ObfuscatorComboBox.Text;
                return true;
            }
            return false;
        }

        private void ObfuscationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            UpdateObfuscatorComboBox();
        }
    }
}
