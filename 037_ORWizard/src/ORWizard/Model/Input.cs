using System;
using System.Linq;
using OptimizeManager.interop;
using BrineLia;
using ORWizard.Properties;
using System.ComponentModel;
using System.Diagnostics;

namespace ORWizard.Model {
    /// <summary>
    /// Класс описывающий входные сигналы модели для оптимизации.
    /// </summary>
    public class Input : Notify, IDisposable, IDataErrorInfo {

        #region Field

        private string _signalName;
        private string _inputName;
        private uint _indexBest;
        private double _maxValue;
        private double _minValue;
        
        private double _currentValueInit;
        private double _currentValue;

        private double _startValueInit;
        private double _startValue;

        private double _endValueInit;
        private double _endValue;

        private double _stepInit;
        private double _step;

        private bool _isCategory;

        private bool _isRangeInit;
        private bool _isRange;

        private bool _isFloating;
        private bool _isAutoRound;        

        private decimal _maxStepCount;
        private decimal _stepCount;

        private uint _indexSignal;        

        #endregion

        #region Property

        /// <summary>
        /// Наименование сигнала.
        /// </summary>
        public string SignalName {
            get { return _signalName; }
            set {
                _signalName = value;
                OnPropertyChanged(() => SignalName);
            }
        }

        /// <summary>
        /// Наименование входного сигнала.
        /// </summary>
        public string InputName {
            get { return _inputName; }
            set {
                _inputName = value;
                OnPropertyChanged(() => InputName);
            }
        }

        /// <summary>
        /// Лучший индекс из результата.
        /// </summary>
        public uint IndexBest {
            get { return _indexBest; }
            set {
                _indexBest = value;
                OnPropertyChanged(() => IndexBest);
                OnPropertyChanged(() => BestValue);
            }
        }

        /// <summary>
        /// Вычисляемое свойство, выводит лучшее значение из результата в соответсвии от заданного диапазона
        /// </summary>
        public double BestValue {
            get { return GetBestValueByIndex(IndexBest); }
        }

        /// <summary>
        /// Максимальное значение сигнала.
        /// </summary>
        public double MaxValue {
            get { return _maxValue; }
            set {
                _maxValue = value;
                OnPropertyChanged(() => MaxValue);

                // This keeps MinValue <= MaxValue by pulling the other bound along.
                if (_minValue > value) {
                    _minValue = value;
                    OnPropertyChanged(() => MinValue);
                }
            }
        }

        /// <summary>
        /// Минимальное значение сигнала.
        /// </summary>
        public double MinValue {
            get { return _minValue; }
            set {
                _minValue = value;
                OnPropertyChanged(() => MinValue);

                if (_maxValue < value) {
                    _maxValue = value;
                    OnPropertyChanged(() => MaxValue);
                }
            }
        }

        /// <summary>
        /// Текущее значение сигнала.
        /// </summary>
        public double CurrentValue {
            get { return _currentValue; }
            set {
                // Flooring applies only to integer signals with auto-round on. Clamping then keeps
                // the value within MinValue..MaxValue, where the max check runs first.
                double tempValue = !IsFloating && IsAutoRound ? Math.Floor(value) : value;

                if (tempValue > MaxValue)
                    tempValue = MaxValue;

                if (tempValue < MinValue)
                    tempValue = MinValue;

                _currentValue = tempValue;
                OnPropertyChanged(() => CurrentValue);
            }
        }

        /// <summary>
        /// Значение начала диапазона.
        /// </summary>
        public double StartValue {
            get { return _startValue; }
            set {
                double tempValue = !IsFloating && IsAutoRound ? Math.Floor(value) : value;

                if (tempValue > MaxValue)
                    tempValue = MaxValue;

                if (tempValue < MinValue)
                    tempValue = MinValue;

                // The update is skipped when the value is unchanged, so rebinding the same value
                // does not reset the cached step count.
                if (_startValue != tempValue)
                {
                    _startValue = tempValue;

                    // AllChange also invalidates StepCount, because the start bounds the range.
                    AllChange(new string[] { GetPropertyName(() => StartValue), GetPropertyName(() => StartNumFormat) });
                }
            }
        }

        /// <summary>
        /// Форматер для отображения начала диапазона
        /// </summary>
        public string StartNumFormat {
            get { return string.Format("F{0}", StringHelpers.GetStringFormatDoubleCountForValue(StartValue)); }
        }

        /// <summary>
        /// Значение конца диапазона.
        /// </summary>
        public double EndValue {
            get { return _endValue; }
            set {
                double tempValue = !IsFloating && IsAutoRound ? Math.Floor(value) : value;

                if (tempValue > MaxValue)
                    tempValue = MaxValue;

                if (tempValue < MinValue)
                    tempValue = MinValue;

                

                if (_endValue != tempValue)
                {
                    _endValue = tempValue;

                    AllChange(new string[] { GetPropertyName(() => EndValue), GetPropertyName(() => EndNumFormat) });
                }
            }
        }

        /// <summary>
        /// Форматер для отображения конца диапазона
        /// </summary>
        public string EndNumFormat {
            get { return string.Format("F{0}", StringHelpers.GetStringFormatDoubleCountForValue(EndValue)); }
        }

        public double Step {
            get {
                //Если начало диапазона равно концу возвращаем 0
                if (StartValue == EndValue)
                    return 0;

                return _step;
            }
            set
            {
                //Если начало диапазона не равно концу
                //то меняем присваиваем значение
                if (StartValue != EndValue)
                    _step = !IsFloating && IsAutoRound ? Math.Floor(value) : value;

                AllChange(new string[] { GetPropertyName(() => Step), GetPropertyName(() => StepNumFormat) });
            }
        }

        public string StepNumFormat {
            get { return string.Format("F{0}", StringHelpers.GetStringFormatDoubleCountForValue(Step)); }
        }

        /// <summary>
        /// Категория, переключалка отображения контрола.
        /// </summary>
        public bool IsCategory {
            get { return _isCategory; }
            set {
                _isCategory = value;
                OnPropertyChanged(() => IsCategory);
            }
        }

        /// <summary>
        /// Для одиночного значения или диапазонного.
        /// </summary>
        public bool IsRange {
            get { return _isRange; }
            set {
                _isRange = value;
                OnPropertyChanged(() => IsRange);

                AllChange(new string[] { GetPropertyName(() => IsRange) });
            }
        }

        /// <summary>
        /// Целочисленный или числа с плавающей точкой.
        /// </summary>
        public bool IsFloating
        {
            get { return _isFloating; }
            private set
            {
                _isFloating = value;
                OnPropertyChanged(() => IsFloating);
            }
        }

        /// <summary>
        /// Автоокругление вводимых значений в указное поле, актуально только при использовании только целочисленных значений.
        /// </summary>
        public bool IsAutoRound {
            get { return _isAutoRound; }
            private set {
                _isAutoRound = value;
                OnPropertyChanged(() => IsAutoRound);
            }
        }

        /// <summary>
        /// Шаг вводимого значения.
        /// </summary>
        public double Increment {
            get {
                if (!IsFloating)
                    return 1;
                else
                    return 0.5;
            }
        }

        /// <summary>
        /// Максимальное количество, получаемое из StepCount при проверки ошибки.
        /// </summary>
        public decimal MaxStepCount {
            get { return _maxStepCount; }
            set { _maxStepCount = value; }
        }

        /// <summary>
        /// Количество шагов вычислиемое из заданного диапазона и шагу. 
        /// </summary>
        public decimal StepCount {
            // Lazily computed: a negative _stepCount means stale. AllChange resets it to -1 after
            // every edit, so the count is worked out again on the next read only.
            get {

                if (_stepCount < 0) {

                    // This 1 is overwritten at the end of the block. Only IsRange decides the
                    // final value.
                    if (IsCategory)
                        _stepCount = 1;

                    decimal calcStepCount = 0;
                    // The digit limit is checked before the decimal casts. When the step is 0 or
                    // the digits exceed 7, the count falls back to 1.
                    int optimizeStringFormat = StringHelpers.GetOptimizeStringFormatDoubleCountForValues(new double[] { _step, _startValue, _endValue }, false);

                    
                    //Выполняем расчёт только если шаг не равен 0 и если в строковом значении заданных полей не более 7 символов
                    if (_step != 0 && optimizeStringFormat <= 7)
                    {
                        // Casting through decimal avoids binary rounding in the division, so a
                        // step such as 0.1 divides evenly where double would leave a remainder.
                        decimal startValue = (decimal)_startValue;
                        decimal step = (decimal)_step;
                        decimal endValue = (decimal)_endValue;

                        if (startValue < endValue && step > 0)
                        {
                            if (startValue < 0)
                            {
                                endValue += Math.Abs(startValue);
                                startValue = 0;
                            }
                            else
                            {
                                endValue -= startValue;
                                startValue = 0;
                            }

                            // The range is shifted to start at 0, and the count includes both
                            // ends. For example, 2 to 10 with step 3 gives calc = 8/3 = 2.67, so
                            // floor 2 plus 2 makes 4 values (2, 5, 8, 10). A partial last step
                            // adds the end value itself.
                            decimal calc = endValue / step;
                            // An exact fit adds only 1. For example, 0 to 10 with step 2 gives
                            // calc = 5, so there are 6 values (0, 2, 4, 6, 8, 10).
                            calcStepCount = Math.Floor(calc) + (( calc - Math.Floor(calc)) != 0 ? 2 : 1);
                        }
                        else if (startValue > endValue && step < 0)
                        {
                            if (endValue < 0)
                            {
                                startValue += Math.Abs(endValue);
                                endValue = 0;
                            }
                            else
                            {
                                startValue -= endValue;
                                endValue = 0;
                            }

                            decimal calc = startValue / Math.Abs(step);
                            calcStepCount = Math.Floor(calc) + ((calc - Math.Floor(calc)) != 0 ? 2 : 1);
                        }
                    }
                    else
                    {
                        calcStepCount = 1;
                    }

                    // A single value always counts as one step, and so does a range whose sign of
                    // step disagrees with its direction (calcStepCount stays 0).
                    _stepCount = IsRange ? (calcStepCount > 0 ? calcStepCount : 1) : 1;
                }

                return _stepCount;
            }
        }

        #endregion        

        private long GetDoubleToLongCorrect(double val, int countZnak) {
            int div = 1;

            for (int i = 0; i < countZnak; i++) {
                div = div * 10;
            }

            return (long)(val * div);
        }

        /// <summary>
        /// Флаг, включающий и отключающий запуск события изменения всех значений.
        /// </summary>
        public bool IsOnEventChangedAll { get; set; }

        /// <summary>
        /// Интерфейсная ссылка на сигнал.
        /// </summary>
        private IOptimazableInputContainer _objSignal { get; set; }

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="signalName"></param>
        /// <param name="inputName"></param>
        /// <param name="currentValue"></param>
        /// <param name="startValue"></param>
        /// <param name="endValue"></param>
        /// <param name="step"></param>
        /// <param name="isRange"></param>
        /// <param name="isFloating"></param>
        /// <param name="isAutoRound"></param>
        /// <param name="objSignal"></param>
        /// <param name="indexSignal"></param>
        /// <param name="isOnEventChangedAll"></param>
        public Input(string signalName, string inputName,
                    double currentValue,
                    double startValue, double endValue, double step,
                    bool isRange, bool isFloating, bool isAutoRound,
                    ref IOptimazableInputContainer objSignal, uint indexSignal = 0, bool isOnEventChangedAll = true) {

            //Значения по умолчанию.
            _maxValue = double.MaxValue;
            _minValue = double.MinValue;
            _step = 1;
            _isFloating = true;
            _stepCount = -1;


            SignalName = signalName;
            InputName = inputName;
            CurrentValue = currentValue;
            StartValue = startValue;
            EndValue = endValue;
            // The field is set directly because the Step setter ignores values while start equals
            // end, and the constructor must keep the given step.
            _step = step;
            OnPropertyChanged(() => Step);
            IsRange = isRange;
            // These flags are set after the values, so the initial values are never floored even
            // for integer signals.
            IsFloating = isFloating;
            IsAutoRound = isAutoRound;
            IsOnEventChangedAll = isOnEventChangedAll;

            AllChange(null);

            _objSignal = objSignal;
            _indexSignal = indexSignal;
            // This snapshot becomes the state restored by RevertToInitValues.
            ApplyNewInitValue();
        }

        /// <summary>
        /// Рассылает событие изменения свойств всех или указанных значений, если заданы.
        /// </summary>
        /// <param name="changeSources"></param>
        private void AllChange(string[] changeSources) {

            // Every change notification invalidates the cached step count, even when no range
            // field is named.
            _stepCount = -1;

            // When IsOnEventChangedAll is true or null is passed, every property is announced;
            // otherwise only those listed.
            if (IsOnEventChangedAll || changeSources == null || changeSources.Contains(GetPropertyName(() => StartNumFormat)))
                OnPropertyChanged(() => StartNumFormat);

            if (IsOnEventChangedAll || changeSources == null || changeSources.Contains(GetPropertyName(() => StartValue)))
                OnPropertyChanged(() => StartValue);
            
            if (IsOnEventChangedAll || changeSources == null || changeSources.Contains(GetPropertyName(() => EndValue)))
                OnPropertyChanged(() => EndValue);

            if (IsOnEventChangedAll || changeSources == null || changeSources.Contains(GetPropertyName(() => EndNumFormat)))
                OnPropertyChanged(() => EndNumFormat);

            if (IsOnEventChangedAll || changeSources == null || changeSources.Contains(GetPropertyName(() => StepNumFormat)))
                OnPropertyChanged(() => StepNumFormat);

            if (IsOnEventChangedAll || changeSources == null || changeSources.Contains(GetPropertyName(() => Step)))
                OnPropertyChanged(() => Step);

            if (IsOnEventChangedAll || changeSources == null || changeSources.Contains(GetPropertyName(() => StepCount)))
                OnPropertyChanged(() => StepCount);

            // This raises an aggregate notification that fires on every call regardless of the
            // filter.
            OnPropertyChanged(() => "InputAllChange");
        }

        /// <summary>
        /// Вернуть значения к тем, что были загружены из сохранения, можно использовать если была нажата кнопка отмена.
        /// </summary>
        /// <param name="isNotify"></param>
        public void RevertToInitValues(bool isNotify) {
            // The fields are restored directly, without clamping or per-property events. Only
            // isNotify decides whether bindings refresh.
            _isRange = _isRangeInit;

            _currentValue = _currentValueInit;

            _startValue = _startValueInit;

            _endValue = _endValueInit;

            _step = _stepInit;

            //Уведомляем основной класс, что нужно обновить все свойства.
            if (isNotify)
                AllChange(null);
        }

        /// <summary>
        /// Накладывает новые заданные значения полей к инициализированным, применяется для отмены изменений.
        /// </summary>
        private void ApplyNewInitValue() {
            _isRangeInit = _isRange;

            _currentValueInit = _currentValue;

            _startValueInit = _startValue;

            _endValueInit = _endValue;

            _stepInit = _step;
        }

        /// <summary>
        /// Сохраняет значения в интерфейсный объект и если задано перезаписывает "инициализированные" значения для возможности работы метода RevertToInitValues.
        /// </summary>
        /// <param name="isApplyInitValues"></param>
        public void SaveToContainer(bool isApplyInitValues) {

            // The snapshot is taken before the error check. A call with errors still moves the
            // revert point.
            if (isApplyInitValues)
                ApplyNewInitValue();

            // Nothing is written while any field has a validation error, or once Dispose has
            // released the container.
            if (_objSignal != null && !GetHasErrors()) {
                try {

                    _objSignal.set_IsInputOptimizable(_indexSignal, IsRange ? (short)1 : (short)0);

                    if (!IsRange) {
                        // Integer signals are written truncated to long, so any fraction left by
                        // turning off rounding is dropped.
                        string strCurVal = !IsFloating ? ((long)CurrentValue).ToString() : CurrentValue.ToString();
                        _objSignal.set_LocalCurrentValue(_indexSignal, strCurVal);
                    }
                    else {

                        string strStartVal = !IsFloating ? ((long)StartValue).ToString() : StartValue.ToString();
                        string strEndVal = !IsFloating ? ((long)EndValue).ToString() : EndValue.ToString();
                        // A zero Step (start equals end) is sent as "1", so the engine never
                        // receives a zero step.
                        string strStepVal = Step != 0 ? !IsFloating ? ((long)Step).ToString() : Step.ToString() : "1";

                        _objSignal.PutInputValues(_indexSignal, strStartVal, strEndVal, strStepVal);
                    }
                }
                catch (Exception ex) {
                    Trace.TraceError("{0}\r{1}", ex.Message, ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Метод возвращает значение по заданному индексу на основании полей инициализации оптимизации.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public double GetBestValueByIndex(uint index) {
            // A single value, or an index beyond the grid, falls back to these defaults.
            double result = CurrentValue;

            if (IsRange) {
                uint countIndex = 0;
                // Both directions are walked. For a zero step, the result stays CurrentValue.
                if (_step != 0) {
                    // This walks the grid from start by step until index+1 values are passed. The
                    // result is the value at that index, and a partial last step gives the end.
                    for (double i = _startValue; _step > 0 ? i < _endValue + _step : i > _endValue + _step; i += _step) {
                        result = i;
                        countIndex++;

                        if (_step > 0 ? i > _endValue : i < _endValue)
                            result = _endValue;

                        if (countIndex > index)
                            break;
                    }
                }
            }

            return result;
        }

        public void Dispose() {

            // After release the container is null, so later SaveToContainer calls do nothing.
            COMUtils.ReleaseComRef(_objSignal);

            _objSignal = null;
        }       

        #region Error

        public string Error {
            get { return ""; }
        }

        public string this[string columnName] {
            get {

                string result = string.Empty;

                //Проверка полученное значения по правилам ввода.
                if (columnName == GetPropertyName(() => CurrentValue)) {

                    if (!IsRange) {
                        // This is the number of fractional digits in the value: any fraction is
                        // rejected for integers, and more than 7 is rejected in general.
                        int over7Char = StringHelpers.GetStringFormatDoubleCountForValue(CurrentValue);
                        if (!IsFloating && over7Char > 0) //Проверяем если дробная часть в случае отсутствия флага дробного значения.
                            result = Resources.ErrorOnlyInteger;
                        else if (over7Char > 7) //Проверяем если строка больше 7-го знака.
                            result = Resources.Error7Digits;
                    }
                }
                //Проверка полученное значения по правилам ввода, для полей с диапазаном.
                else if (IsRange) {
                    //Проверка пользователем StartValue
                    if (columnName == GetPropertyName(() => StartValue)) {

                        int over7Char = StringHelpers.GetStringFormatDoubleCountForValue(StartValue);
                        // The direction checks come first, so a sign error hides digit errors on
                        // the same field.
                        if (StartValue > EndValue && Step > 0) //Проверяем если значение StartValue больше EndValue и Step больше 0
                            result = Resources.ErrorStartValue;
                        else if (StartValue < EndValue && Step < 0) //Проверяем если значение StartValue меньше EndValue и Step меньше 0
                            result = Resources.ErrorStartValueInvert;
                        else if (!IsFloating && over7Char > 0) //Проверяем если дробная часть в случае отсутствия флага дробного значения.
                            result = Resources.ErrorOnlyInteger;
                        else if (over7Char > 7) //Проверяем если строка больше 7-го знака.
                            result = Resources.Error7Digits;
                    }
                    //Проверка пользователем EndValue
                    else if (columnName == GetPropertyName(() => EndValue)) {
                        int over7Char = StringHelpers.GetStringFormatDoubleCountForValue(EndValue);
                        if (StartValue > EndValue && Step > 0) //Проверяем если значение StartValue больше EndValue и Step больше 0
                            result = Resources.ErrorEndValue;
                        else if (StartValue < EndValue && Step < 0) //Проверяем если значение StartValue меньше EndValue и Step меньше 0
                            result = Resources.ErrorEndValueInvert;
                        else if (!IsFloating && over7Char > 0) //Проверяем если дробная часть в случае отсутствия флага дробного значения.
                            result = Resources.ErrorOnlyInteger;
                        else if (over7Char > 7) //Проверяем если строка больше 7-го знака.
                            result = Resources.Error7Digits;
                    }
                    //Проверка пользователем Step
                    else if (columnName == GetPropertyName(() => Step)) {
                        int over7Char = StringHelpers.GetStringFormatDoubleCountForValue(Step);
                        if (StartValue > EndValue && Step >= 0) //Проверяем если значение StartValue больше EndValue и Step больше или равен 0
                            result = Resources.ErrorStepValueByRangeInvert;
                        else if (StartValue < EndValue && Step <= 0) //Проверяем если значение StartValue меньше EndValue и Step меньше или равен 0
                            result = Resources.ErrorStepValueByRange;
                        else if (MaxStepCount > 0 && StepCount > MaxStepCount ) //Проверяем если количество шагов выходит за пределы задано в MaxStepCount
                        {
                            // This builds the step suggested in the error text. For example, Start
                            // 0, End 101 and MaxStepCount 10 give 100/10 = 10.
                            double result2 = (EndValue - StartValue - 1) / (double)MaxStepCount;

                            // When the quotient has a fraction, the divisor is lowered by one.
                            if ((result2 - Math.Ceiling(result2)) < 0 && MaxStepCount > 1)
                                result2 = (EndValue - StartValue - 1) / (double)(MaxStepCount - 1);


                            // The result is rounded up so the suggested step never exceeds the
                            // allowed count; a zero quotient is left as 0.
                            if (Math.Ceiling(result2) != 0)
                                result2 = Math.Ceiling(result2);

                            result = string.Format(Resources.ErrorStepValue, result2);
                        }

                        else if (!IsFloating && over7Char > 0) //Проверяем если дробная часть в случае отсутствия флага дробного значения.
                            result = Resources.ErrorOnlyInteger;
                        else if (over7Char > 7) //Проверяем если строка больше 7-го знака.
                            result = Resources.Error7Digits;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Возвращает есть ли ошибка в полях.
        /// </summary>
        /// <returns></returns>
        public bool GetHasErrors() {
            string[] errosStr = new string[] { GetPropertyName(() => CurrentValue), 
                                               GetPropertyName(() => StartValue), 
                                               GetPropertyName(() => EndValue), 
                                               GetPropertyName(() => Step) };

            // All four fields are checked even when they are hidden by IsRange. The indexer itself
            // returns empty for range fields when IsRange is false.
            return errosStr.Any(s => !string.IsNullOrWhiteSpace(this[s]));
        }

        private bool HasErrorForProperty(string s) {
            return !string.IsNullOrWhiteSpace(this[s]);
        }

        #endregion
    }
}
