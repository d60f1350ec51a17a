namespace ORWizard.Properties {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, используемый этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ORWizard.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Analyze.
        /// </summary>
        public static string Analyze {
            get {
                return ResourceManager.GetString("Analyze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Anchored.
        /// </summary>
        public static string Anchored {
            get {
                return ResourceManager.GetString("Anchored", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Any.
        /// </summary>
        public static string Any {
            get {
                return ResourceManager.GetString("Any", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на При авто-разбивке с помощью ГА - недоступно.
        /// </summary>
        public static string AutoConfigGAUnavailable {
            get {
                return ResourceManager.GetString("AutoConfigGAUnavailable", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на В начале ИС.
        /// </summary>
        public static string ColumnBeginIS
        {
            get {
                return ResourceManager.GetString("ColumnBeginIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В начале ВнеВыб.
        /// </summary>
        public static string ColumnBeginOOS
        {
            get {
                return ResourceManager.GetString("ColumnBeginOOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В конце ИС.
        /// </summary>
        public static string ColumnEndIS
        {
            get {
                return ResourceManager.GetString("ColumnEndIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///    Ищет локализованную строку, похожую на В конце ВнеВыб
        /// </summary>
        public static string ColumnEndOOS
        {
            get {
                return ResourceManager.GetString("ColumnEndOOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комбинации.
        /// </summary>
        public static string Combinations
        {
            get {
                return ResourceManager.GetString("Combinations", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Достигнут предел по количеству комбинаций.
        /// </summary>
        public static string CombinationsLimitReached
        {
            get {
                return ResourceManager.GetString("CombinationsLimitReached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отрегулируйте границы и шаги изменений параметров (которые указаны в Мастере на вкладке «Оптимизация»), чтобы приблизить их общее количество к необходимому значению, которое составляет 100 ... 1000. 0 означает неограниченное количество входных параметров.
        ///Достигнут предел по количеству комбинаций — это комбинации всех параметров,которые получаются при пересечении всех указанных диапазонов оптимизации. Например, 3 параметра оптимизируемой торговой стратегии, каждый из которых имеет диапазон в 100 возможных вариантов, дают Number of combinations = 1003 = 1000000.
        ///Иными словами, количество комбинаций – это число всех операций оптимизации, которые требуется выполнить в результате произведения шагов различ [остаток строки не уместился]&quot;;.
        /// </summary>
        public static string CombinationsLimitReachedInfo
        {
            get {
                return ResourceManager.GetString("CombinationsLimitReachedInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Folder or path to file {BSName} with structure of settings robustness testing.
        /// </summary>
        public static string CustomCriteria
        {
            get {
                return ResourceManager.GetString("CustomCriteria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Custom Optimization.
        /// </summary>
        public static string CustomFitnessFunction
        {
            get {
                return ResourceManager.GetString("CustomFitnessFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Каждое MO имеет свой единственный, узко-выраженный критерий качества. Однако не следует доверять результатам индивидуальной оптимизации согласно такому элементарному критерию – каждый из них может приводить к некоторым нежелательным перекосам, то есть максимизация только этого критерия может привести к ненадежным результатам, даже при том, что выбранный для оптимизации критерий действительно имеет сильную корреляцию с нужной целевой функцией. Один программист, специализировавшийся в разработке ГА, предложил использовать комбинацию (параметрическую [остаток строки не уместился]&quot;;.
        /// </summary>
        public static string CustomFitnessFunction_uri {
            get {
                return ResourceManager.GetString("CustomFitnessFunction_uri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дней.
        /// </summary>
        public static string Days
        {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на От.
        /// </summary>
        public static string Diapasone
            {
            get {
                return ResourceManager.GetString("Diapasone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Optimization Results.
        /// </summary>
        public static string DynamicTradingOptimizationResults
        {
            get {
                return ResourceManager.GetString("DynamicTradingOptimizationResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Эффективность оптимизации.
        /// </summary>
        public static string Efficiency
        {
            get {
                return ResourceManager.GetString("Efficiency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Может быть не более семи цифр после запятой.
        /// </summary>
        public static string Error7Digits
        {
            get {
                return ResourceManager.GetString("Error7Digits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конечное значение должно быть больше или равно начальному значению.
        /// </summary>
        public static string ErrorEndValue
        {
            get {
                return ResourceManager.GetString("ErrorEndValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начальное значение должно быть меньше или равно конечному значению.
        /// </summary>
        public static string ErrorEndValueInvert
        {
            get {
                return ResourceManager.GetString("ErrorEndValueInvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество Комбинаций {0} должно быть от {1} до {2}.
        /// </summary>
        public static string ErrorGACombinations
        {
            get {
                return ResourceManager.GetString("ErrorGACombinations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение Максимальный процент ВнеВыб должно находиться в диапазоне от 0 до 100.
        /// </summary>
        public static string ErrorMaxOOSProc
        {
            get {
                return ResourceManager.GetString("ErrorMaxOOSProc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение Максимальный процент ВнеВыб  при ИС должно находиться в диапазоне от 0 до 100.
        /// </summary>
        public static string ErrorMaxOOSProcAtIS
        {
            get {
                return ResourceManager.GetString("ErrorMaxOOSProcAtIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг должен быть целым числом и не равен 0.
        /// </summary>
        public static string ErrorOnlyInteger
        {
            get {
                return ResourceManager.GetString("ErrorOnlyInteger", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Название набора тестов робастности не может содержать знаков: /*?&quot;:|&lt;&gt;\%.
        /// </summary>
        public static string ErrorRobustnessSettingsNameContains
        {
            get {
                return ResourceManager.GetString("ErrorRobustnessSettingsNameContains", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на . Название набора тестов робастности не могут быть пустым.
        /// </summary>
        public static string ErrorRobustnessSettingsNameEmpty
        {
            get {
                return ResourceManager.GetString("ErrorRobustnessSettingsNameEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Длина названия набора тестов робастности не может превышать 80 символов.
        /// </summary>
        public static string ErrorRobustnessSettingsNameLength
        {
            get {
                return ResourceManager.GetString("ErrorRobustnessSettingsNameLength", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальное количество успешных комбинаций при ВнеВыб должно быть больше 0.
        /// </summary>
        public static string ErrorSeriesLimitMaxCountAtOOSProc
        {
            get {
                return ResourceManager.GetString("ErrorSeriesLimitMaxCountAtOOSProc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение Максимальный ВнеВыб в серии должно находиться в диапазоне от 0 до 100.
        /// </summary>
        public static string ErrorSeriesLimitMaxOOSProc
        {
            get {
                return ResourceManager.GetString("ErrorSeriesLimitMaxOOSProc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение Минимальный ВнеВыб в серии должно находиться в диапазоне от 0 до 100.
        /// </summary>
        public static string ErrorSeriesLimitMinOOSProc
        {
            get {
                return ResourceManager.GetString("ErrorSeriesLimitMinOOSProc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Начальное значение не может быть пустым.
        /// </summary>
        public static string ErrorStartValue
        {
            get {
                return ResourceManager.GetString("ErrorStartValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Конечное значение не может быть пустым.
        /// </summary>
        public static string ErrorStartValueInvert
        {
            get {
                return ResourceManager.GetString("ErrorStartValueInvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Величина шага не может быть пустой.
        /// </summary>
        public static string ErrorStepValue
        {
            get {
                return ResourceManager.GetString("ErrorStepValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Величина количество шагов не может быть пустой.
        /// </summary>
        public static string ErrorStepValueByRange
        {
            get {
                return ResourceManager.GetString("ErrorStepValueByRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Величина количества шагов не может быть пустой.
        /// </summary>
        public static string ErrorStepValueByRangeInvert
        {
            get {
                return ResourceManager.GetString("ErrorStepValueByRangeInvert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг ВнеВыб при барах должен быть целым числом и больше 0.
        /// </summary>
        public static string ErrorWFOBars_Length
        {
            get {
                return ResourceManager.GetString("ErrorWFOBars_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг ВнеВыб при днях должен быть целым числом и больше 0.
        /// </summary>
        public static string ErrorWFODays_Length
        {
            get {
                return ResourceManager.GetString("ErrorWFODays_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество запусков ВнеВыб должно быть целым числом больше 0.
        /// </summary>
        public static string ErrorWFORuns_Length
        {
            get {
                return ResourceManager.GetString("ErrorWFORuns_Length", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество комбинаций при запуске ВнеВыб * Количество Запусков ВнеВыб должно быть меньше чем 4 000 000 000.
        /// </summary>
        public static string ErrorWFORuns_SeriesLimit
        {
            get {
                return ResourceManager.GetString("ErrorWFORuns_SeriesLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на От.
        /// </summary>
        public static string From
        {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на WFE -Эффективность расчета прогноза.
        /// </summary>
        public static string IsCalcForecast
        {
            get {
                return ResourceManager.GetString("IsCalcForecast", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Max значению.
        /// </summary>
        public static string Max
        {
            get {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Max DD in any single run.
        /// </summary>
        public static string MaxDDAnySingleRun {
            get {
                return ResourceManager.GetString("MaxDDAnySingleRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь: Полученный результат сравнивается с Максимальная просадка -wise. Если результат является успешным, то успех прогона растет.
        ///Критерий оценки: максимальная просадка в любой прогоне (%) = Max DD в Любой единственный прогон. Если она больше, чем указанное значение, то прогон считается не удачным.
        ///Обратите внимание: Если Тестирование робастности проводилось для «интересующей торговой системы» после ее оптимизации (Настройки робастности, созданные вручную), тогда не используйте этот кр [остаток строки не уместился]&quot;;.
        /// </summary>
        public static string MaxDDAnySingleRun_uri {
            get {
                return ResourceManager.GetString("MaxDDAnySingleRun_uri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальная просадка.
        /// </summary>
        public static string MaxDrawDown
        {
            get {
                return ResourceManager.GetString("MaxDrawDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь:  Полученный результат сравнивается с Максимальная просадка -wise. Если результат является успешным, то успех прогона растет.
        ///Критерий оценки: максимальная просадка (%) = MaxDrawdown. Если она больше, чем указанное значение, то прогон считается не удачным.
        ///Обратите внимание: Если Тестирование робастности проводилось для «интересующей торговой системы» после ее оптимизации (Настройки робастности, созданные вручную), тогда не используйте этот критерий.
        /// </summary>
        public static string MaxDrawDown_uri {
            get {
                return ResourceManager.GetString("MaxDrawDown_uri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальный.
        /// </summary>
        public static string Maximal
        {
            get {
                return ResourceManager.GetString("Maximal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Min значению.
        /// </summary>
        public static string Min
        {
            get {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минимальный.
        /// </summary>
        public static string Minimal
        {
            get {
                return ResourceManager.GetString("Minimal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на $.
        /// </summary>
        public static string Money
        {
            get {
                return ResourceManager.GetString("Money", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Multiple Optimizations.
        /// </summary>
        public static string MOUri
        {
            get {
                return ResourceManager.GetString("MOUri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы уверены, что хотите прервать Множественную Оптимизацию?.
        /// </summary>
        public static string MsgBreakMO {
            get {
                return ResourceManager.GetString("MsgBreakMO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы уверены, что хотите прервать Оптимизацию?.
        /// </summary>
        public static string MsgBreakOptimization {
            get {
                return ResourceManager.GetString("MsgBreakOptimization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы уверены, что хотите прервать ВнеВыб?.
        /// </summary>
        public static string MsgBreakWFA {
            get {
                return ResourceManager.GetString("MsgBreakWFA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некоторые исторические данные не были загружены. При множественных Оптимизаций доступно только загруженные данные..
        /// </summary>
        public static string MsgNotDataToRunMO {
            get {
                return ResourceManager.GetString("MsgNotDataToRunMO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некоторые исторические данные не были загружены. Оптимизация доступна только загруженные данные..
        /// </summary>
        public static string MsgNotDataToRunOptimization {
            get {
                return ResourceManager.GetString("MsgNotDataToRunOptimization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некоторые исторические данные не были загружены. ВнеВыб доступно только загруженные данные..
        /// </summary>
        public static string MsgNotDataToRunWFA {
            get {
                return ResourceManager.GetString("MsgNotDataToRunWFA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы уверены в том, что хотите удалить?.
        /// </summary>
        public static string MsgQuestionDeleteRobustnessSettings {
            get {
                return ResourceManager.GetString("MsgQuestionDeleteRobustnessSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чистая прибыль.
        /// </summary>
        public static string NetProfit
        {
            get {
                return ResourceManager.GetString("NetProfit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь: Полученный результат сравнивается с Чистой прибылью. Если результат является успешным, то успех прогона растет.
        ///Критерий оценки:  Чистая прибыль,  $ = NetProfit.  Если она меньше, чем указанное значение, то прогон считается не удачным.
        /// </summary>
        public static string NetProfit_uri {
            get {
                return ResourceManager.GetString("NetProfit_uri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет комбинации.
        /// </summary>
        public static string NoCombinations
        {
            get {
                return ResourceManager.GetString("NoCombinations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер.
        /// </summary>
        public static string Number
        {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество запусков.
        /// </summary>
        public static string NumberOfRuns
        {
            get {
                return ResourceManager.GetString("NumberOfRuns", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество сделок.
        /// </summary>
        public static string NumberOfTrades
        {
            get {
                return ResourceManager.GetString("NumberOfTrades", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь: Полученный результат сравнивается с Количество сделок. Если результат является успешным, то успех прогона растет.
        ///Критерий оценки:  Количество сделок = NumberofTrades.  Если оно меньше, чем указанное значение, то прогон считается не удачным.
        /// </summary>
        public static string NumberOfTrades_uri {
            get {
                return ResourceManager.GetString("NumberOfTrades_uri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прибыльных Запусков.
        /// </summary>
        public static string NumOfProfitableRuns
        {
            get {
                return ResourceManager.GetString("NumOfProfitableRuns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь:  Полученный результат сравнивается с Number of Profitable Runs -wise. Если результат является успешным, то успех прогона растет.
        ///Критерий оценки: количество прибыльных прогонов = &quot;Profitable Run Total&quot;.  Если оно меньше, чем указанное значение, то прогон считается не удачным.
        /// </summary>
        public static string NumOfProfitableRuns_uri {
            get {
                return ResourceManager.GetString("NumOfProfitableRuns_uri", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Из.
        /// </summary>
        public static string Of {
            get {
                return ResourceManager.GetString("Of", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на комбинаций.
        /// </summary>
        public static string ofCombinations
        {
            get {
                return ResourceManager.GetString("ofCombinations", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на % ВнеВыб серии вычислен из процентного соотношения первого прогона на первое значение параметра OOS диапазона.
        /// </summary>
        public static string OOSPercentOfFirstRun
        {
            get {
                return ResourceManager.GetString("OOSPercentOfFirstRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Optimize.
        /// </summary>
        public static string Optimize
        {
            get {
                return ResourceManager.GetString("Optimize", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Недостаточно памяти..
        /// </summary>
        public static string OutOfMemoty
        {
            get {
                return ResourceManager.GetString("OutOfMemoty", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Процент.
        /// </summary>
        public static string Percent {
            get {
                return ResourceManager.GetString("Percent", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на значение может быть от 1 до 100.
        /// </summary>
        public static string PercentInput
        {
            get {
                return ResourceManager.GetString("PercentInput", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Прибыльных Запусков.
        /// </summary>
        public static string ProfitableRunTotal
        {
            get {
                return ResourceManager.GetString("ProfitableRunTotal", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Profit Factor.
        /// </summary>
        public static string ProfitFactor
        {
            get {
                return ResourceManager.GetString("ProfitFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь:  Полученный результат сравнивается с Profit factor -wise. Если результат является успешным, то успех прогона растет.
        ///Критерий оценки: фактор прибыли = Profit Factor. Если это число меньше, чем указанное значение, то прогон считается не удачным.
        /// </summary>
        public static string ProfitFactor_uri {
            get {
                return ResourceManager.GetString("ProfitFactor_uri", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Robustness.
        /// </summary>
        public static string Robustness
        {
            get {
                return ResourceManager.GetString("Robustness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Custom Fitness function.
        /// </summary>
        public static string Robustness_CustomFitnessFunction
        {
            get {
                return ResourceManager.GetString("Robustness_CustomFitnessFunction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Max DD in any single run.
        /// </summary>
        public static string Robustness_MaxDDAnySingleRun
        {
            get {
                return ResourceManager.GetString("Robustness_MaxDDAnySingleRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Max DrawDown.
        /// </summary>
        public static string Robustness_MaxDrawDown
        {
            get {
                return ResourceManager.GetString("Robustness_MaxDrawDown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Net Profit.
        /// </summary>
        public static string Robustness_NetProfit
        {
            get {
                return ResourceManager.GetString("Robustness_NetProfit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Number of Trades.
        /// </summary>
        public static string Robustness_NumberOfTrades
        {
            get {
                return ResourceManager.GetString("Robustness_NumberOfTrades", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Number of Profitable Runs.
        /// </summary>
        public static string Robustness_NumOfProfitableRuns
        {
            get {
                return ResourceManager.GetString("Robustness_NumOfProfitableRuns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Profit Factor.
        /// </summary>
        public static string Robustness_ProfitFactor
        {
            get {
                return ResourceManager.GetString("Robustness_ProfitFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Robustness.
        /// </summary>
        public static string Robustness_Robustness
        {
            get {
                return ResourceManager.GetString("Robustness_Robustness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Single Run Contribution.
        /// </summary>
        public static string Robustness_SingleRunContribution_ProfitableRunTotal
        {
            get {
                return ResourceManager.GetString("Robustness_SingleRunContribution_ProfitableRunTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Single Run Contribution.
        /// </summary>
        public static string Robustness_SingleRunContribution_TotalProfit
        {
            get {
                return ResourceManager.GetString("Robustness_SingleRunContribution_TotalProfit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Total Profit.
        /// </summary>
        public static string Robustness_TotalProfit
        {
            get {
                return ResourceManager.GetString("Robustness_TotalProfit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на RobustnessScripts-wise.
        /// </summary>
        public static string Robustness_Uri
        {
            get {
                return ResourceManager.GetString("Robustness_Uri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установленная ненулевая величина шага недостижима, устанавливается нулевой шаг..
        /// </summary>
        public static string RobustnessCanNotReached
        {
            get {
                return ResourceManager.GetString("RobustnessCanNotReached", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ближайшее меньшее указанного диапазонного значения параметра.
        /// </summary>
        public static string RobustnessNearestRangeValue
        {
            get {
                return ResourceManager.GetString("RobustnessNearestRangeValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ближайшее меньшее указанного значения параметра.
        /// </summary>
        public static string RobustnessNearestValue
        {
            get {
                return ResourceManager.GetString("RobustnessNearestValue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Robustness Settings.
        /// </summary>
        public static string RobustnessSettings
        {
            get {
                return ResourceManager.GetString("RobustnessSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Robustness Testing.
        /// </summary>
        public static string RobustnessUri
        {
            get {
                return ResourceManager.GetString("RobustnessUri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прогоны.
        /// </summary>
        public static string Runs
        {
            get {
                return ResourceManager.GetString("Runs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить.
        /// </summary>
        public static string Save
        {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Прибык от одного прогона.
        /// </summary>
        public static string SingleRunContribution
        {
            get {
                return ResourceManager.GetString("SingleRunContribution", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь: Полученный результат сравнивается с Разделить по числу прибыльных прогонов -wise (Single Run Contribution). Если результат является успешным, то успех прогона растет.
        ///Критерий оценки: Single Run Contribution (доля любого единственного прогона в формировании результатов расчета) = &quot;Максимальная прибыль&quot; / &quot;Общее количество прибылей&quot;. Если это число больше, чем указанное значение, то прогон считается не удачным.
        /// </summary>
        public static string SingleRunContribution_uri {
            get {
                return ResourceManager.GetString("SingleRunContribution_uri", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Strategy Net Profit.
        /// </summary>
        public static string StrategyNetProfit
        {
            get {
                return ResourceManager.GetString("StrategyNetProfit", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Готово (Приостановлено).
        /// </summary>
        public static string TitleMOPaused
        {
            get {
                return ResourceManager.GetString("TitleMOPaused", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Progress.
        /// </summary>
        public static string TitleMOProgress
        {
            get {
                return ResourceManager.GetString("TitleMOProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Готово (Приостановлено).
        /// </summary>
        public static string TitleOptPaused
        {
            get {
                return ResourceManager.GetString("TitleOptPaused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Progress.
        /// </summary>
        public static string TitleOptProgress
        {
            get {
                return ResourceManager.GetString("TitleOptProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Готово (Приостановлено).
        /// </summary>
        public static string TitleWFAPaused
        {
            get {
                return ResourceManager.GetString("TitleWFAPaused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Progress.
        /// </summary>
        public static string TitleWFAProgress
        {
            get {
                return ResourceManager.GetString("TitleWFAProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Wizard.
        /// </summary>
        public static string TitleWizard
        {
            get {
                return ResourceManager.GetString("TitleWizard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на До.
        /// </summary>
        public static string To
        {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Total Profit.
        /// </summary>
        public static string TotalProfit
        {
            get {
                return ResourceManager.GetString("TotalProfit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пользователь: Полученный результат сравнивается с Total Profit -wise. Если результат является успешным, то успех прогона растет.
        ///Критерий оценки: Total Profit = &quot;Profitable Run Total&quot;.  Если оно меньше, чем указанное значение, то прогон считается не удачным.
        /// </summary>
        public static string TotalProfit_uri {
            get {
                return ResourceManager.GetString("TotalProfit_uri", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг ВнеВыб при барах.
        /// </summary>
        public static string WFOBars
        {
            get {
                return ResourceManager.GetString("WFOBars", resourceCulture);
            }
        }

        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг ВнеВыб при днях.
        /// </summary>
        public static string WFODays
        {
            get {
                return ResourceManager.GetString("WFODays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на '% ВнеВыб серии -  рассчитывается с помощью процента первого прогона к первому значению параметра ВнеВыб диапазона.
        /// </summary>
        public static string WFOPercOfFirstRun
        {
            get {
                return ResourceManager.GetString("WFOPercOfFirstRun", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на As IS.
        /// </summary>
        public static string WFOSameAsIS
        {
            get {
                return ResourceManager.GetString("WFOSameAsIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Walk-Forward Optimizations.
        /// </summary>
        public static string WFOUri
        {
            get {
                return ResourceManager.GetString("WFOUri", resourceCulture);
            }
        }
    }
}
