/*
 * Holds the settings of a walk-forward or matrix optimization page and turns them into sample
 * intervals for display. User edits arrive through property setters, which call ReCalcWFOParams.
 * With no optimizer attached it converts locally between a run count with an OOS percentage and
 * explicit IS/OOS lengths. With an optimizer it has SendCalcSamples issue a debounced asynchronous
 * request tagged with a random id, and a background thread started by jobCalcWFOSamples polls for
 * that id and hands the finished samples to ApplyCalcWFO, which builds the DataTable and aligns
 * the edited fields with the first sample. The request id, the by-runs flag of the request and the
 * debounce flag are shared between threads under syncCalc, and _isInitialization mutes
 * recalculation while values are loaded or applied. Init must run before requests are sent,
 * SaveToContainer writes the values back, and Dispose stops polling and releases the COM
 * references.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using OptimizeManager.interop;
using BrineLia;
using BrineLia.SimplesWinForms;
using System.Linq.Expressions;
using System.Threading;
using System.Windows.Threading;
using System.Diagnostics;
using System.Drawing;
using System.Collections;
using ORWizard.Properties;
using System.Linq;

namespace ORWizard.Model
{
    /// <summary>
    /// OptimizeViewModel реализует интерфейс IDataErrorInfo для определении очередности вызова свойства проверки корректности
    /// введенных данных для элемента CustomDataGridView для отображения частей данных визарда при оптимизации (Intervals)
    /// </summary>
    public class OptimizeWFO : Notify, IDisposable, IDataErrorInfo, ICustomDataGridView
    {
        /// <summary>
        /// IOptAlgProps - ссылка на COM объект IOptAlgorithmProps для Get, Set доступа к свойствам объектов WFOptimizer, MOOptimizer в OM.dll
        /// IOptAlgorithmProps.WFOptimizer - свойства при WFO
        /// IOptAlgorithmProps.MOOptimizer - свойства при матричной оптимизации
        /// </summary>
        OptimizeManager.interop.IOptAlgorithmProps _iOptAlgProps = null;
        
        /// <summary>
        /// Ссылка на COM объект IWFOptimizer для Get, Set доступа к свойствам IOptAlgorithmProps.WFOptimizer в OM.dll
        /// </summary>
        OptimizeManager.interop.IWFOptimizer _iWFOOpt = null;

        /// <summary>
        /// Ссылка на COM объект IMOOptimizer для Get, Set доступа к свойствам IOptAlgorithmProps.MOOptimizer в OM.dll
        /// </summary>
        OptimizeManager.interop.IMOOptimizer _iMOOpt = null;

        /// <summary>
        /// Якорение и нет, bool поля для хранения вводимых данных вызовом свойств Anchored, NeedForecast
        /// </summary>
        bool _anchored;
        bool _needForecast;
        /// <summary>
        /// True when segments are defined by a number of runs and an OOS percentage
        /// (eWFST_NumOfRuns), false when IS and OOS lengths are entered directly; it selects which
        /// fields SendCalcSamples, SaveToContainer and the validation read.
        /// </summary>
        bool _ByRuns;

        /// <summary>
        /// int поле для хранения вводимых данных вызовом свойства SelectedCalcTypeOOS
        /// </summary>
        int _selectedCalcTypeOOS;
        
        /// <summary>
        /// Делаем ленивую загрузку для доступа к срестве идентификации набора данных для оптимизации
        /// </summary>
        uint? _totalDays;

        /// <summary>
        /// _isMO = true, если включен режим матричной оптимизации
        /// </summary>
        bool _isMO;

        /// <summary>
        /// Флаг задержки устаревших данных вывода при смене параметров Get, Set доступа для
        /// предотвращения отображения устаревшей информации и репаинта диаграмм вывода
        /// </summary>
        bool _isInitialization;

        /// <summary>
        /// _isAwaitResultWFO = True при ожидании вывода WFO
        /// </summary>
        bool _isAwaitResultWFO;
        
        /// <summary>
        /// _isHasErrorsMORuns = True при сбое вводимых диапазонов Runs
        /// </summary>
        bool _isHasErrorsMORuns;

        /// <summary>
        /// _isHasErrorsMOOOS = True при сбое вводимых диапазонов OOS
        /// </summary>
        bool _isHasErrorsMOOOS;

        /// <summary>
        /// Рассчитанные OM данные вывода WFO
        /// </summary>
        List<SWFOSampleData> _samples;

        /// <summary>
        /// Синхронизация с основным потоком приложения и контекст
        /// </summary>
        System.Threading.SynchronizationContext _syncContext = System.Threading.SynchronizationContext.Current;

        /// <summary>
        /// The constructor replaces the context captured by the field initializer with a
        /// DispatcherSynchronizationContext, so the worker threads in SendCalcSamples and
        /// jobCalcWFOSamples use this property to run their COM calls and property updates on the
        /// thread that created the object.
        /// </summary>
        protected System.Threading.SynchronizationContext SyncContext
        {
            get { return _syncContext; }
        }
        
        /// <summary>
        /// Ссылка на основной COM объект OM.dll
        /// </summary>
        private OptimizeManager.interop.IOptimizeManager IOptManager { get; set; }

        /// <summary>
        /// Доступ к IOptAlgorithmProps для Get, Set для настройки параметров WFO или матричной оптимизации в OM.dll
        /// </summary>
        private OptimizeManager.interop.IOptAlgorithmProps IOptAlgProps
        {
            get
            {
                if (_iOptAlgProps == null)
                {
                    // The manager is queried with an as cast; if it is null or lacks the interface
                    // the field stays null and the cast is tried again on the next access, so a
                    // value appears only once Init has supplied a manager.
                    _iOptAlgProps = IOptManager as OptimizeManager.interop.IOptAlgorithmProps;
                }
                return _iOptAlgProps;
            }
        }

    
        /// <summary>
        /// Доступ к WFOptimizer интерфейсу основного модуля OM.dll
        /// 
        /// WFO - walk forward optimization, метод оптимизации или система анализа
        /// производительности торговой системы.
        /// Работает путем выбора оптимального набора торговых системных параметров.
        /// 
        /// Описанная здесь процедура повторяется для каждого запуска.
        /// В новом запуске IS и OOS каждый сдвигается на указанную величину, называемую шагом (step).
        /// Если step равен размеру OOS, OOS периоды - последовательные и непересекающиеся.
        /// Таким образом, за один запуск WFO мы получаем результаты OOS для каждого OOS периода.
        /// </summary>
        private OptimizeManager.interop.IWFOptimizer IWFOOpt
        {
            get
            {
                // The WFO interface is fetched once and cached; a SystemException from the COM
                // property returns null without caching, so a later access tries again. A null
                // IWFOOpt is what SendCalcSamples, SaveToContainer and the validation indexer
                // treat as no optimizer being attached.
                if (IOptAlgProps != null && _iWFOOpt == null)
                {
                    try
                    {
                        _iWFOOpt = IOptAlgProps.WFOptimizerProp as OptimizeManager.interop.IWFOptimizer;
                    }
                    catch (System.SystemException)
                    {
                        return null;
                    }
                }
                return _iWFOOpt;
            }
        }
        /// <summary>
        /// Доступ к MOOptimizer интерфейсу основного модуля OM.dll
        /// 
        /// Матричная оптимизация - перебирает Out of Sample (OOS) и число тренировок(Runs)
        /// в заданном диапазоне. На выходе получается карта оптимальных значений 
        /// этих параметров с учетом WFA, выявить устойчивые параметры в данной
        /// стратегии.
        /// </summary>
        private OptimizeManager.interop.IMOOptimizer IMOOpt
        {
            get
            {
                // Same lazy caching with retry on failure as IWFOOpt, for the matrix interface;
                // Init and SaveToContainer do nothing unless both interfaces can be obtained.
                if (IOptAlgProps != null && _iMOOpt == null)
                {
                    try
                    {
                        _iMOOpt = IOptAlgProps.MOOptimizerProp as OptimizeManager.interop.IMOOptimizer;
                    }
                    catch (System.SystemException)
                    {
                        return null;
                    }
                }
                return _iMOOpt;
            }
        }

        /// <summary>
        /// Re-entry guard for ReCalcWFOParams: the conversions it runs assign CalcItemIS, CalcRuns
        /// and similar properties whose setters call ReCalcWFOParams again, and this flag makes
        /// those nested calls return at once instead of recursing.
        /// </summary>
        bool isReCalcing = false;

        public OptimizeWFO()
        {
            // SetSynchronizationContext affects only the calling thread; installing a dispatcher
            // context here, when none or another kind is current, gives later Post and Send calls
            // a target bound to this thread's dispatcher.
            if (SynchronizationContext.Current == null || !(SynchronizationContext.Current is DispatcherSynchronizationContext))
            {
                SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext());
            }
            _syncContext = SynchronizationContext.Current;

            // Both Input objects receive a null container reference; OutOfSample is then limited
            // to 1..99 percent and RunsNumber to at least one run. Their PropertyChanged events
            // feed OptimizeVM_PropertyChanged, which reacts only in matrix mode.
            OptimizeManager.interop.IOptimazableInputContainer iopt = null;
            OutOfSample = new Input("", ORWizard.Properties.Resources.OOSPercentOfFirstRun, 20, 5, 30, 5, false, false, true, ref iopt) { MinValue = 1, MaxValue = 99 };
            OutOfSample.PropertyChanged += OptimizeVM_PropertyChanged;
            RunsNumber = new Input("", ORWizard.Properties.Resources.NumberOfRuns, 15, 10, 20, 2, false, false, true, ref iopt) { MinValue = 1 };
            RunsNumber.PropertyChanged += OptimizeVM_PropertyChanged;

            // With no optimizer yet SendCalcSamples returns false, so this call fills the derived
            // fields locally from the default sizes through TimeSpanToRuns, because ByRuns starts
            // false.
            ReCalcWFOParams();
        }

        /// <summary>
        /// Инициализация экземпляра OptimizeVM для работы с вывода и вода данных WFO, матричной оптимизации
        /// Метод вызывается при инициализации страницы с данными вывода, когда из основного модуля
        /// оптимизации передается iOptManager - ссылка на COM объект IOptimizeManager  из OM.dll
        /// </summary>
        /// <param name="iOptManager">Ссылка на COM объект IOptimizeManager из OM.dll</param>
        public void Init(ref OptimizeManager.interop.IOptimizeManager iOptManager)
        {
            // The flag makes every setter below skip ReCalcWFOParams and SendCalcSamples, so
            // loading many values does not start a conversion or request for each one; a single
            // request is sent at the end once the flag is cleared.
            _isInitialization = true;
            IOptManager = iOptManager;
            // Nothing is loaded unless both the WFO and the matrix interfaces can be obtained;
            // otherwise only the flag is reset and the final SendCalcSamples returns false.
            if (IWFOOpt != null && IMOOpt != null)
            {
                // NeedForecast is read from the optimizer matching IsMO, while RobustnessSettings
                // is chosen by the optimization type reported by IOptAlgProps.
                NeedForecast = IsMO ? IMOOpt.NeedForecast : IWFOOpt.NeedForecast;
                Anchored = IWFOOpt.Anchored;
                RobustnessSettings = IOptAlgProps.OptimizationType == EOptimizationType.eOT_Matrix ? IMOOpt.RobustnessSettings : IWFOOpt.RobustnessSettings;

                DateTime startTime, endTime;
                int countBars;
                uint totalDays;
                // Storing the reported day count in _totalDays makes TotalDays return it instead
                // of deriving a count from SeriesDTFrom and SeriesDTTo.
                IWFOOpt.GetBaseSeriaInfo(out startTime, out endTime, out countBars, out totalDays);

                _totalDays = totalDays;
                CountBars = countBars;

                SeriesDTFrom = startTime;
                SeriesDTTo = endTime;

                // Every path that sets IsIntervalTypeAll false also switches SelectedCalcTypeIS to
                // 0 through that property's setter, so a short series or another IntervalTypesList
                // value leaves only bar-based intervals.
                if (IWFOOpt.IntervalTypesList == 1)// только для рассчета по времени существует ограничение, кратное 1 день
                {
                    if (totalDays >= 2)// как минимум это 2 дня
                    {
                        IsIntervalTypeAll = true;
                    }
                    else
                    {
                        IsIntervalTypeAll = false;
                    }
                }
                else
                {
                    IsIntervalTypeAll = false;
                }

                // Combo indexes follow the WFOCalcTypeIS and WFOCalcTypeOOS arrays: IS type 0 is
                // bars and 1 is days; OOS type 0 is a percent of the first run and 1 an explicit
                // length.
                SelectedCalcTypeIS = (IWFOOpt.IntervalType == EWFIntervalType.eWFIT_BarsBased) ? 0 : 1;

                SelectedCalcTypeOOS = IWFOOpt.OOS_size_type == EWFOOSSizelType.eWFOOS_AsPercentOfFirstRun ? 0 : 1;

                ByRuns = IWFOOpt.SegmentType == EWFSegmentType.eWFST_NumOfRuns;

                // The matrix ranges are loaded into RunsNumber and OutOfSample in either mode; in
                // by-runs WFO mode the current values of the same Input objects are then set
                // through CalcRuns and CalcOOS.
                RunsNumber.StartValue = IMOOpt.NumOfRunsFrom;
                RunsNumber.EndValue = IMOOpt.NumOfRunsTo;
                RunsNumber.Step = IMOOpt.NumOfRunsStep;

                OutOfSample.StartValue = IMOOpt.OSSPercentFrom;
                OutOfSample.EndValue = IMOOpt.OSSPercentTo;
                OutOfSample.Step = IMOOpt.OSSPercentStep;

                // The pair the saved segment type makes primary is read from the optimizer and the
                // other pair is derived locally; both are replaced later by ApplyCalcWFO once the
                // optimizer's samples arrive.
                if (ByRuns)
                {
                    CalcRuns = (int)IWFOOpt.NumOfRuns;
                    CalcOOS = (int)IWFOOpt.OOS_size;
                    RunsToTimeSpan();
                }
                else
                {
                    CalcItemIS  = (int)IWFOOpt.IS_size;
                    CalcItemOOS = (int)IWFOOpt.OOS_size;
                    TimeSpanToRuns();
                }

                // Starts the poller that watches for computed samples; SendCalcSamples sends
                // requests only while it runs, so no request is made before Init.
                jobCalcWFOSamples();
            }
            _isInitialization = false;
            // Runs after the flag is cleared so the first sample request uses the fully loaded
            // values; it is debounced like any other request.
            SendCalcSamples();
        }

        /// <summary>
        /// Генератор случайных ID команд для расчета таблицы вывода при вводе или изменении данных
        /// </summary>
        System.Random _rand = new Random();

        /// <summary>
        /// _thisCallId - ID команды на расчет последней из выполняемых команд
        /// </summary>
        uint _thisCallId;
        /// <summary>
        /// Records whether the latest request was by runs, true for any matrix-mode request;
        /// ApplyCalcWFO reads it under syncCalc to decide which fields to align with the result.
        /// </summary>
        bool _calcRuns;

        /// <summary>
        /// _isDelayJob - True, если ожидается команда на расчет данных вывода
        /// </summary>
        bool _isDelayJob = false;

        /// <summary>
        /// _jobCalcWFOSamples - True, пока работает поток опроса результатов расчета данных вывода
        /// </summary>
        bool _jobCalcWFOSamples;

        /// <summary>
        /// delayCalc - Задержка на расчет данных таблицы вывода, так при вводе в OOS на клавиатуре
        /// происходит анализ корректности введенных данных в процессе ввода каждой клавиши, таким образом
        /// при дообработке информации она отбрасывается и не отображается в таблице. Тем самым при вводе
        /// информации происходит блокирование таблицы вывода с объемными коллекциями данными (1000 - 10000)
        /// </summary>
        DateTime _delayCalc = DateTime.Now;

        /// <summary>
        /// Синхронизируем запись допроверку работы потоков с данными вывода и переменных данных вызовом
        /// синхронизации в потоке jobCalcWFOSamples, который постоянно асинхронно выполняется для
        /// просмотра результатов выполнения команд с расчетом данных таблицы вывода
        /// </summary>
        object syncCalc = new object();

        /// <summary>
        /// SendCalcSamples - этот метод отсылает в OM (Optimization Manager) команду на расчет данных вывода.
        /// По синхронизации на время Delay вставляет во временной свопе команду, которая отсылает 
        /// результат в OM (OptimizationManager) на расчет таблицы вывода единовременно с задержкой Delay
        /// </summary>
        /// <returns>True, если параметры порта введенных данных по оптимизации IOptimizeManager корректно заполнены и необходим расчет информации для отображения</returns>
        private bool SendCalcSamples()
        {
            // Returns true whenever an optimizer is attached outside initialization, whether a
            // request is scheduled, already pending or impossible; ReCalcWFOParams then skips the
            // local conversion. False means no optimizer or loading in progress, and the caller
            // converts locally.
            if (IWFOOpt != null && !_isInitialization)
            {
                // No request is made when a matrix range is flagged invalid, or when explicit WFO
                // sizes use a percentage OOS above 99, since neither case can be computed.
                if(IsMO && (IsHasErrorsMORuns || IsHasErrorsMOOOS) || !IsMO && !ByRuns && SelectedCalcTypeOOS == 0 && CalcItemOOS > 99){ return true; }// это невозможно рассчитать
                // Debounce: every call moves the deadline to 750 ms from now, and only the first
                // call since the last request starts a waiting thread. For edits at 0, 300 and 600
                // ms the thread wakes once at about 1350 ms and sends a single request with the
                // latest values.
                _delayCalc = DateTime.Now.AddMilliseconds(750);
                bool isDelayJob = _isDelayJob;
                if (!isDelayJob)
                {
                    // The flag is read and set inside the lock so that of two racing callers just
                    // one sees it clear and starts the thread; the others return true and rely on
                    // the extended deadline.
                    lock (syncCalc) { isDelayJob = _isDelayJob; _isDelayJob = true; }
                }
                if (isDelayJob)
                {
                    return true;
                }

                new Thread(() =>
                {
                    // The deadline is checked every 50 ms because later calls keep pushing it
                    // forward while this thread waits.
                    while (DateTime.Now < _delayCalc)
                    {
                        Thread.Sleep(50);
                    }

                    // Clearing the flag before posting lets an edit made after this point start a
                    // new waiting thread instead of being folded into a request already being
                    // built.
                    lock (syncCalc) { _isDelayJob = false; }

                    // Without a running poller, before Init or after Dispose, the wait ends with
                    // nothing sent.
                    if (_jobCalcWFOSamples)
                    {
                        // The request is built on the context's thread because it reads bound
                        // properties and calls the COM optimizer; Post returns at once, so this
                        // worker thread ends here.
                        SyncContext.Post(_ =>
                        {

                            lock (syncCalc)
                            {
                                // A fresh random id marks the newest request; the poller notices
                                // the change, and ApplyCalcWFO discards any result carrying an
                                // older id.
                                _thisCallId = (uint)_rand.Next(1, int.MaxValue);
                                _calcRuns = !IsMO ? ByRuns : true;
                            }
                            SWFOParamsBase WFOParams = new SWFOParamsBase();
                            // These flags stay in the awaiting state until ApplyCalcWFO clears
                            // IsAwaitResultWFO and the poller sets IsWFOCalced again.
                            IsAwaitResultWFO = true;
                            IsWFOCalced = false;
                            if (!IsMO)
                            {
                                // A by-runs WFO request is bar-based and sends CalcOOS as a
                                // percentage, while an explicit-size request sends CalcItemOOS in
                                // the unit chosen by SelectedCalcTypeOOS. Example: ByRuns with
                                // CalcRuns 10 and CalcOOS 20 sends interval_type 0, num_of_runs 10
                                // and OOS_size 20 as a percent of the first run.
                                WFOParams = new SWFOParamsBase()
                                {
                                    interval_type = ByRuns ? 0 : SelectedCalcTypeIS,
                                    is_anchored = Anchored ? 1 : 0,
                                    IS_size = (uint)CalcItemIS,
                                    num_of_runs = (uint)CalcRuns,
                                    OOS_size = (uint)(ByRuns ? CalcOOS : CalcItemOOS),
                                    OOS_size_type = SelectedCalcTypeOOS == 1 ? OptimizeManager.interop.EWFOOSSizelType.eWFOOS_AsStatedInBars : OptimizeManager.interop.EWFOOSSizelType.eWFOOS_AsPercentOfFirstRun,
                                    segment_type = ByRuns ? OptimizeManager.interop.EWFSegmentType.eWFST_NumOfRuns : OptimizeManager.interop.EWFSegmentType.eWFST_IS_and_OOS
                                };
                            }
                            else if (!IsHasErrorsMORuns && !IsHasErrorsMOOOS)
                            {
                                // In matrix mode the request uses the upper ends of both ranges,
                                // the largest run count and OOS percent, as a bar-based by-runs
                                // percentage request; this is why OptimizeVM_PropertyChanged
                                // reacts to EndValue when an optimizer is attached.
                                WFOParams = new SWFOParamsBase()
                                {
                                    interval_type = 0,
                                    is_anchored = Anchored ? 1 : 0,
                                    IS_size = (uint)CalcItemIS,
                                    num_of_runs = (uint)RunsNumber.EndValue,
                                    OOS_size = (uint)OutOfSample.EndValue,
                                    OOS_size_type = OptimizeManager.interop.EWFOOSSizelType.eWFOOS_AsPercentOfFirstRun,
                                    segment_type = OptimizeManager.interop.EWFSegmentType.eWFST_NumOfRuns
                                };
                            }
                            // A SystemException from the COM call is caught and dropped;
                            // IsAwaitResultWFO and IsWFOCalced then keep the values set just
                            // above.
                            try { IWFOOpt.CalcAsyncSamples(_thisCallId, WFOParams); }
                            catch (System.SystemException) { }
                        }, null);
                    }
                }).Start();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the page's values into the optimizer interfaces and does nothing while loading or
        /// without both interfaces. NeedForecast goes to both optimizers; the other settings go
        /// only to the one matching the optimization type, and only when that mode has no input
        /// errors.
        /// </summary>
        public void SaveToContainer()
        {
            if ((IWFOOpt != null && IMOOpt != null) && !_isInitialization)
            {
                IWFOOpt.NeedForecast = IMOOpt.NeedForecast = NeedForecast;
                switch (IOptAlgProps.OptimizationType)
                {
                    case EOptimizationType.eOT_WalkForward:
                        if (!IsHasErrorsWFO)
                        {
                            IWFOOpt.RobustnessSettings = RobustnessSettings;
                            IWFOOpt.Anchored = Anchored;
                            IWFOOpt.SegmentType = ByRuns ? EWFSegmentType.eWFST_NumOfRuns : EWFSegmentType.eWFST_IS_and_OOS;
                            // A by-runs setup is saved as bar-based whatever IS type is shown,
                            // matching the interval_type 0 that SendCalcSamples sends for that
                            // case.
                            IWFOOpt.IntervalType = ((SelectedCalcTypeIS == 0) || ByRuns) ? EWFIntervalType.eWFIT_BarsBased : EWFIntervalType.eWFIT_DateBased;
                        
                            // The by-runs branch writes the run count and OOS percentage but not
                            // IS_size; the other branch writes IS and OOS sizes but not NumOfRuns.
                            if (ByRuns)
                            {
                                IWFOOpt.OOS_size_type = EWFOOSSizelType.eWFOOS_AsPercentOfFirstRun;
                                IWFOOpt.NumOfRuns = (uint)RunsNumber.CurrentValue;
                                IWFOOpt.OOS_size = (uint)OutOfSample.CurrentValue;
                            } else
                            {
                                IWFOOpt.OOS_size_type = SelectedCalcTypeOOS == 0 ? EWFOOSSizelType.eWFOOS_AsPercentOfFirstRun : EWFOOSSizelType.eWFOOS_AsStatedInBars;
                                IWFOOpt.IS_size = (uint)CalcItemIS;
                                IWFOOpt.OOS_size = (uint)CalcItemOOS;
                            }
                        }
                        break;
                    case EOptimizationType.eOT_Matrix:
                        if (!IsHasErrorsMORuns && !IsHasErrorsMOOOS)
                        {
                            IMOOpt.RobustnessSettings = RobustnessSettings;
                            IMOOpt.Anchored = Anchored;
                            // Both matrix ranges are saved as from, to and step, the same three
                            // values Init reads back into RunsNumber and OutOfSample.
                            IMOOpt.IntervalType = ((SelectedCalcTypeIS == 0) || ByRuns) ? EWFIntervalType.eWFIT_BarsBased : EWFIntervalType.eWFIT_DateBased;
                            IMOOpt.NumOfRunsFrom = (uint)RunsNumber.StartValue;
                            IMOOpt.NumOfRunsTo = (uint)RunsNumber.EndValue;
                            IMOOpt.NumOfRunsStep = (uint)RunsNumber.Step;
                            IMOOpt.OSSPercentFrom = (uint)OutOfSample.StartValue;
                            IMOOpt.OSSPercentTo = (uint)OutOfSample.EndValue;
                            IMOOpt.OSSPercentStep = (uint)OutOfSample.Step;
                        }
                        break;

                }

            }
        }

        /// <summary>
        /// Central reaction to any edited input. It returns at once during loading or when already
        /// running, asks SendCalcSamples for an optimizer result first, and converts locally only
        /// when that returns false; the error flag is refreshed in finally even when the conversion
        /// throws.
        /// </summary>
        private void ReCalcWFOParams(bool isChangeType = false)
        {
            // Checking _isInitialization and taking isReCalcing happen inside one lock, so two
            // threads cannot both pass; the flag is released in finally.
            lock (syncReCalc)
            {
                if (_isInitialization) return;
                else if (!isReCalcing) isReCalcing = true;
                else return;
            }
            bool isSendCalc = false;
            try
            {
                isSendCalc = SendCalcSamples();
                // isChangeType comes from SelectedCalcTypeIS and the series date setters: after a
                // unit or range change the run count and OOS percentage are kept and the IS/OOS
                // lengths rebuilt from them; otherwise explicit lengths stay primary unless
                // ByRuns.
                if (!isSendCalc)
                    if (ByRuns || isChangeType)
                    {
                        RunsToTimeSpan();
                    }
                    else
                    {
                        TimeSpanToRuns();
                    }
            }
            catch (Exception E)
            {
                System.Diagnostics.Trace.TraceError("ReCalcWFOParams: ", E.Message);
            }
            finally
            {
                // Runs even after an exception, so the error flag reflects whatever values the
                // conversion left behind.
                IsHasErrorsWFO = GetHasErrors();
                isReCalcing = false;
            }
        }

        /// <summary>
        /// jobCalcWFOSamples - отсылает команду для расчета таблицы вывода OptimizeManager
        /// </summary>
        private void jobCalcWFOSamples()
        {
            // Returns if a poller is already marked running; Dispose clears the flag, which ends
            // the loop and makes callbacks already queued skip their COM calls. The thread keeps
            // the id it last saw and whether that id is done.
            if (IWFOOpt != null)
            {
                if (_jobCalcWFOSamples) return;
                else _jobCalcWFOSamples = true;
                // Starting from id 0 marked done matches the initial _thisCallId of 0, so the
                // first passes only set IsWFOCalced until SendCalcSamples assigns a new id.
                uint id = 0;
                bool isCalced = true;
                new Thread(() =>
                {
                    while (_jobCalcWFOSamples)
                    {
                        lock (syncCalc)
                        {
                            // While the newest id is the one already done, IsWFOCalced is set
                            // again on each 500 ms idle pass; a new id clears isCalced so polling
                            // resumes at 100 ms.
                            if (isCalced && id == _thisCallId) IsWFOCalced = true;
                            else { id = _thisCallId; isCalced = false; }
                        }
                        if (!isCalced)
                        {
                            bool calcedQuery = false;
                            uint idQuery = 0;
                            // Send blocks until the query has run on the context's thread, so
                            // calcedQuery and idQuery are filled before they are compared below.
                            SyncContext.Send(_ =>
                                {
                                    if (_jobCalcWFOSamples)
                                    {
                                        calcedQuery = IWFOOpt.GetIsSamplesCalced(out idQuery);
                                    }
                                }, null);
                            // The optimizer reports which request its samples belong to; a
                            // different id means an older request finished, so the answer is
                            // ignored and polling continues.
                            if (idQuery == id)
                            {
                                isCalced = calcedQuery;
                                if (isCalced)
                                {
                                    // ApplyCalcWFO checks the id again against _thisCallId, since
                                    // a newer request may have been posted between the query and
                                    // this call.
                                    SyncContext.Send(__ =>
                                        {
                                            if (_jobCalcWFOSamples)
                                            {
                                                ApplyCalcWFO(idQuery);
                                            }
                                        }, null);
                                }
                            }
                            Thread.Sleep(100);
                        }
                        else { Thread.Sleep(500); }
                    }
                }).Start();
            }
        }

        /// <summary>
        /// Loads finished samples into _samples and WFOTable, then aligns the edited fields with
        /// the first sample. _isInitialization is raised meanwhile so the setters used here do not
        /// call ReCalcWFOParams and start another request; it is cleared in finally and the error
        /// flag is recomputed afterwards.
        /// </summary>
        private void ApplyCalcWFO(uint _id)
        {
            bool isApply = false;
            bool isCalcRuns = false;
            lock (syncCalc)
            {
                isApply = _id == _thisCallId;
                isCalcRuns = _calcRuns;
            }
            if (IWFOOpt != null)
            {
                if (isApply )
                {
                    _isInitialization = true;
                    try
                    {
                    IsAwaitResultWFO = false;
                    uint countSamples = 0;
                    // The optimizer's sample list is locked while the count and each sample are
                    // read, and the using block unlocks it even if a read throws.
                    using (WFOSamplesLocker sampleslocker = new WFOSamplesLocker(IWFOOpt))
                    {
                        _samples = new List<SWFOSampleData>();
                        countSamples = IWFOOpt.CountSamples;
                        if (countSamples > 0)
                        {
                            for (uint i = 0; i < countSamples; i++)
                            {
                                _samples.Add(IWFOOpt.GetSample(i));
                            }
                        }
                        // WFOTable has no change notification of its own, so WFOView and
                        // CountRunsView are raised here after the table is replaced.
                        WFOTable = GetTableByWFOItems(_samples);
                        OnPropertyChanged(() => WFOView);
                        OnPropertyChanged(() => CountRunsView);
                    }
                    // Field alignment applies only in WFO mode and only with at least one sample;
                    // matrix mode keeps its ranges, and an empty result leaves the fields for
                    // GetHasErrors to report.
                    if (!IsMO && countSamples >= 1)
                    {
                        DateTime startTime, endTime;
                        int countBars;
                        uint totalDays;
                        IWFOOpt.GetBaseSeriaInfo(out startTime, out endTime, out countBars, out totalDays);

                        _totalDays = totalDays;
                        SeriesDTFrom = startTime;
                        SeriesDTTo = endTime;

                        SWFOSampleData data = _samples.First();
                        // For a by-runs request the first sample's IS length becomes CalcItemIS in
                        // bars, with SelectedCalcTypeIS set to 0, and is kept at 1 or more.
                        if (isCalcRuns)
                        {
                            SelectedCalcTypeIS = 0;
                            int val = (int)data.m_is_length;
                            if (val <= 0)
                            {
                                val = 1;
                            }
                            if (CalcItemIS != val) CalcItemIS = val;
                            // Scaling the window by CalcOOS percent and dividing by the same
                            // window gives CalcOOS back rounded: IS 800 and OOS 200 with CalcOOS
                            // 20 give 1000 × 0.2 = 200, then 200 / 1000 × 100 = 20. With an OOS in
                            // bars the first sample's OOS length is used instead.
                            double calcOOS = ((double)data.m_is_length + (double)data.m_oos_length) * (CalcOOS / 100d);
                            calcOOS = ((calcOOS / ((double)data.m_is_length + (double)data.m_oos_length)) * 100d);
                            calcOOS = Math.Round(calcOOS, 0);
                            if (SelectedCalcTypeOOS == 1) { calcOOS = data.m_oos_length; }
                            if (calcOOS <= 0)
                            {
                                calcOOS = 1;
                            }
                            if (CalcItemOOS != (int)calcOOS) CalcItemOOS = (int)calcOOS;
                        }
                        else
                        {
                            // For an explicit-size request the run count becomes the number of
                            // samples and CalcOOS the OOS share of the window: in bars IS 800 and
                            // OOS 200 give 200 / 1000 × 100 = 20 percent, while a percentage
                            // CalcItemOOS comes back rounded. Values below 1 are raised to 1.
                            double calcOOS = 0d;
                            if (SelectedCalcTypeOOS == 0)
                            {
                                calcOOS = ((double)data.m_is_length + (double)data.m_oos_length) * (CalcItemOOS / 100d);
                                calcOOS = ((calcOOS / ((double)data.m_is_length + (double)data.m_oos_length)) * 100d);
                                calcOOS = Math.Round(calcOOS, 0);
                            }
                            else
                            {
                                calcOOS = data.m_oos_length / ((double)data.m_is_length + (double)data.m_oos_length) * 100d;
                                calcOOS = Math.Round(calcOOS, 0);
                            }

                            if(CalcRuns != (int)countSamples) CalcRuns = (int)countSamples;
                            if (calcOOS <= 0)
                            {
                                calcOOS = 1;
                            }
                            if (CalcOOS != (int)calcOOS) CalcOOS = (int)calcOOS;
                        }
                        // Once samples exist CountOOSView returns this stored value instead of
                        // CalcOOS.
                        CountOOSView = CalcOOS;
                    }
                    }
                    catch (Exception E)
                    {
                        System.Diagnostics.Trace.TraceError("ApplyCalcWFO: {0}", E.Message);
                    }
                    finally
                    {
                        _isInitialization = false;
                    }
                    // Computed after the flag is cleared so the check sees the final field values
                    // and the new _samples.
                    IsHasErrorsWFO = GetHasErrors();
                }
            }
        }
        /// <summary>
        /// Builds one row per sample with IS start, IS end, OOS start and OOS end as DateTime
        /// columns named by resource strings; a null or empty sequence yields a table with no
        /// columns.
        /// </summary>
        public DataTable GetTableByWFOItems(IEnumerable<OptimizeManager.interop.SWFOSampleData> samples)
        {
            DataTable dTable = new DataTable();
            if (samples != null)
            {
                if (samples.Any())
                {
                    dTable.Columns.Add(Properties.Resources.ColumnBeginIS, typeof(DateTime));
                    dTable.Columns.Add(Properties.Resources.ColumnEndIS, typeof(DateTime));
                    dTable.Columns.Add(Properties.Resources.ColumnBeginOOS, typeof(DateTime));
                    dTable.Columns.Add(Properties.Resources.ColumnEndOOS, typeof(DateTime));
                    DataRow row;
                    foreach (OptimizeManager.interop.SWFOSampleData sample in samples)
                    {
                        row = dTable.NewRow();
                        row[Properties.Resources.ColumnBeginIS] = sample.m_start_IS_date;
                        row[Properties.Resources.ColumnEndIS] = sample.m_end_IS_date;
                        row[Properties.Resources.ColumnBeginOOS] = sample.m_start_OOS_date;
                        row[Properties.Resources.ColumnEndOOS] = sample.m_end_OOS_date;
                        dTable.Rows.Add(row);
                    }
                }
            }

            return dTable;
        }

        /// <summary>
        /// Derives IS/OOS lengths from a run count and OOS percentage. In WFO mode only the lengths
        /// are written back and the corrected run count and percentage are dropped; in matrix mode
        /// the lengths are dropped and the start and end bounds of both ranges are replaced by
        /// their corrected values when they differ.
        /// </summary>
        private void RunsToTimeSpan()
        {
            double CalcRuns = this.CalcRuns;
            double CalcOOS = this.CalcOOS;
            int CalcItemIS, CalcItemOOS;
            if (!IsMO)
            {
                RunsToTimeSpanCorrect(ref CalcRuns, ref CalcOOS, out CalcItemIS, out CalcItemOOS);
                this.CalcItemIS = CalcItemIS;
                this.CalcItemOOS = CalcItemOOS;
            }
            else
            {
                CalcRuns = RunsNumber.StartValue;
                CalcOOS = OutOfSample.StartValue;
                RunsToTimeSpanCorrect(ref CalcRuns, ref CalcOOS, out CalcItemIS, out CalcItemOOS);
                if (RunsNumber.StartValue != CalcRuns)
                    RunsNumber.StartValue = CalcRuns;
                if (OutOfSample.StartValue != CalcOOS)
                    OutOfSample.StartValue = CalcOOS;

                CalcRuns = RunsNumber.EndValue;
                CalcOOS = OutOfSample.EndValue;
                RunsToTimeSpanCorrect(ref CalcRuns, ref CalcOOS, out CalcItemIS, out CalcItemOOS);
                if (RunsNumber.EndValue != CalcRuns)
                    RunsNumber.EndValue = CalcRuns;
                if (OutOfSample.EndValue != CalcOOS)
                    OutOfSample.EndValue = CalcOOS;
            }
        }
        /// <summary>
        /// Fits a window whose OOS part moves forward once per run. With p = OOS percent / 100,
        /// coverage is IS + runs × OOS = L(1 − p + runs·p) for window length L. Example: 1000 bars,
        /// 10 runs, 20 percent give L = floor(1000 / 2.8) = 357, OOS = round(71.4) = 71, IS = 286;
        /// runs become floor(714 / 71) = 10 and the percent floor(71 / 357 × 100) = 19.
        /// </summary>
        private void RunsToTimeSpanCorrect(ref double calcRuns, ref double calcOOS, out int calcItemIS, out int calcItemOOS)
        {
            // total is the bar count for bar intervals and the day count for day intervals, so
            // every length here is in that unit.
            int total = (int)((SelectedCalcTypeIS == 0) ? (uint)CountBars : TotalDays);
            double iSampleLength = Math.Floor(total / (1 - (calcOOS / 100) + calcRuns * (calcOOS / 100)));
            double oOSampleLength = Math.Round(iSampleLength * (calcOOS / 100), 0);
            double iSoosLength = iSampleLength - oOSampleLength;
            // Rounding the OOS part up can push coverage past total, so the window shrinks one
            // unit at a time until it fits; the loop stops once the window drops below 1.
            while ((total - ((oOSampleLength * calcRuns) + iSoosLength)) < 0)
            {
                iSampleLength--;
                if (iSampleLength < 1) break;
                oOSampleLength = Math.Round(iSampleLength * (calcOOS / 100), 0);
                iSoosLength = iSampleLength - oOSampleLength;
            }
            calcRuns = Math.Floor((total - iSoosLength) / oOSampleLength);
            calcOOS = Math.Floor((oOSampleLength / iSampleLength) * 100);
            calcItemIS = (int)iSoosLength;
            // calcItemOOS holds the percentage when OOS is chosen as a percent and the OOS length
            // otherwise, matching the unit of CalcItemOOS.
            calcItemOOS = (int)(SelectedCalcTypeOOS == 0 ? calcOOS : oOSampleLength);
        }

        /// <summary>
        /// Derives the run count and OOS percentage from the explicit lengths. The corrected copies
        /// are compared with the originals, and CalcRuns and CalcOOS change only when no clamping
        /// was needed; clamped input leaves them unchanged for validation to report.
        /// </summary>
        private void TimeSpanToRuns()
        {
            int CalcItemIS = this.CalcItemIS;
            int CalcItemOOS = this.CalcItemOOS;
            int calcItemIS = CalcItemIS;
            int calcItemOOS = CalcItemOOS;

            int calcRuns = 1;
            int calcOOS = 1;
            TimeSpanToRunsCorrect(ref CalcItemIS, ref CalcItemOOS, out calcRuns, out calcOOS);
            if ((calcItemIS == CalcItemIS) && (calcItemOOS == CalcItemOOS))
            {
                CalcRuns = calcRuns;
                CalcOOS = calcOOS;
            }

        }
        /// <summary>
        /// IS is clamped to total, and OOS to total in bars or to 1..99 as a percent. A percentage
        /// is a share of the whole window, so OOS length = IS / (100 − pct) × pct: IS 800 at 20
        /// percent gives 200. With 1000 bars, runs = floor((1000 − 800) / 200) = 1 and calcOOS =
        /// floor(200 / 1000 × 100) = 20.
        /// </summary>
        private void TimeSpanToRunsCorrect(ref int calcItemIS, ref int calcItemOOS, out int calcRuns, out int calcOOS)
        {
            int total = (int)((SelectedCalcTypeIS == 0) ? (uint)CountBars : TotalDays);
            if (calcItemIS > total)
            {
                calcItemIS = total;
            }

            if (SelectedCalcTypeOOS == 1 && calcItemOOS > total)
            {
                calcItemOOS = total;
            }
            else if (SelectedCalcTypeOOS == 0)
            {
                if (calcItemOOS > 99)
                {
                    calcItemOOS = 99;
                }
                else if (calcItemOOS < 1)
                {
                    calcItemOOS = 1;
                }
            }

            double iSampleLength = (double)calcItemIS;
            double oOSampleLength = SelectedCalcTypeOOS == 0 ? Math.Round(calcItemIS / (100d - calcItemOOS) * calcItemOOS, 0) : (double)calcItemOOS;
            calcRuns = (int)Math.Floor((total - iSampleLength) / oOSampleLength);
            calcOOS = (int)Math.Floor(oOSampleLength / (iSampleLength + oOSampleLength) * 100);
        }

        #region Errors and Check 
        /// <summary>
        /// Pairs lock_Samples in the constructor with unlock_Samples in Dispose, so a using block
        /// keeps the optimizer's sample list locked exactly while it is read.
        /// </summary>
        private class WFOSamplesLocker : IDisposable
        {
            private OptimizeManager.interop.IWFOptimizer m_pOptimizer;
            public WFOSamplesLocker(OptimizeManager.interop.IWFOptimizer optimizer)
            {
                m_pOptimizer = optimizer;
                m_pOptimizer.lock_Samples();
            }
            public void Dispose()
            {
                m_pOptimizer.unlock_Samples();
            }
        }

        /// <summary>
        /// Only per-property errors are reported; the object-level error text is empty.
        /// </summary>
        public string Error { get { return ""; } }
        /// <summary>
        /// IDataErrorInfo check per bound property, done only in WFO mode and only while no
        /// optimizer is attached. By runs it checks CalcRuns and CalcOOS, otherwise CalcItemIS and
        /// CalcItemOOS, comparing each with its corrected or sample-based counterpart and returning
        /// an empty string when they agree.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string error = String.Empty;
                if (!IsMO)
                {
                    if (IWFOOpt != null) { return error; }
                    if (ByRuns)
                    {
                        if (columnName == GetPropertyName(() => CalcRuns) || columnName == GetPropertyName(() => CalcOOS))
                        {
                            double calcRuns = CalcRuns;
                            double calcOOS = CalcOOS;
                            int calcItemIS = 0;
                            int calcItemOOS = 0;
                            // Without samples the expected values come from the local correction;
                            // with samples the run count is the sample count and the percentage is
                            // CalcOOS rounded through the first sample; an empty sample list
                            // reports that the series cannot hold the runs.
                            if (_samples == null)
                            {
                                RunsToTimeSpanCorrect(ref calcRuns, ref calcOOS, out calcItemIS, out calcItemOOS);
                            }
                            else if (_samples.Count > 0)
                            {
                                calcRuns = _samples.Count;
                                SWFOSampleData data = _samples.First();
                                calcOOS = ((double)data.m_is_length + (double)data.m_oos_length) * (CalcOOS / 100d);
                                calcOOS = ((calcOOS / ((double)data.m_is_length + (double)data.m_oos_length)) * 100d);
                                calcOOS = Math.Round(calcOOS, 0);
                            }
                            else
                            {  //Error
                                // A requested run count at or above CountBars gives the
                                // series-limit text with CountBars, any other count the general
                                // length text.
                                if (calcRuns >= CountBars)
                                {
                                    error = String.Format(ORWizard.Properties.Resources.ErrorWFORuns_SeriesLimit, CountBars);
                                }
                                else
                                {
                                    error = Properties.Resources.ErrorWFORuns_Length;
                                }
                                return error;

                            }

                            if (columnName == GetPropertyName(() => CalcRuns))
                            {
                                // The run count is an error whenever it differs from what fits;
                                // the message carries the entered OOS percent and the fitted run
                                // count.
                                if (CalcRuns != calcRuns)
                                {
                                    error = String.Format(ORWizard.Properties.Resources.ErrorSeriesLimitMaxCountAtOOSProc, ORWizard.Properties.Resources.Runs, "%", CalcOOS, calcRuns);
                                }
                            } else if (columnName == GetPropertyName(() => CalcOOS))
                            {
                                // A value above the fitted percentage gives the maximum message
                                // and one below it the minimum message, each quoting the fitted
                                // value.
                                if (CalcOOS > calcOOS)
                                {
                                    error = String.Format(ORWizard.Properties.Resources.ErrorSeriesLimitMaxOOSProc, "%", calcOOS);
                                }
                                else if (CalcOOS < calcOOS)
                                {
                                    error = String.Format(ORWizard.Properties.Resources.ErrorSeriesLimitMinOOSProc, calcOOS);
                                }
                            }                            
                        }
                    }
                    else
                    {
                        if (columnName == GetPropertyName(() => CalcItemIS) || columnName == GetPropertyName(() => CalcItemOOS))
                        {
                            int calcItemIS = CalcItemIS;
                            int calcItemOOS = CalcItemOOS;
                            int calcRuns = 1;
                            int calcOOS = 1;
                            if (_samples == null)
                            {
                                TimeSpanToRunsCorrect(ref calcItemIS, ref calcItemOOS, out calcRuns, out calcOOS);
                            }
                            else if (_samples.Count > 0)
                            {
                                SWFOSampleData data = _samples.First();
                                // From a sample, bar intervals take the sample's IS length while
                                // day intervals keep the entered value; an OOS in bars takes the
                                // sample's OOS length only when IS is also in bars.
                                calcItemIS = SelectedCalcTypeIS == 0 ? (int)data.m_is_length : CalcItemIS;
                                if (SelectedCalcTypeOOS == 0)
                                {
                                    double val = ((double)data.m_is_length + (double)data.m_oos_length) * (calcItemOOS / 100d);
                                    val = ((val / ((double)data.m_is_length + (double)data.m_oos_length)) * 100d);
                                    calcItemOOS = (int)Math.Round(val, 0);
                                }
                                else
                                    calcItemOOS = SelectedCalcTypeIS == 0 ? (int)data.m_oos_length : CalcItemOOS;
                            }
                            else
                            {  //Error
                                if (SelectedCalcTypeIS == 0)
                                {
                                    error = String.Format(ORWizard.Properties.Resources.ErrorWFOBars_Length, CountBars);
                                }
                                else
                                {
                                    error = String.Format(ORWizard.Properties.Resources.ErrorWFODays_Length, TotalDays.ToString(), (SelectedCalcTypeOOS == 0 ? "%" : ""));
                                }
                                return error;
                            }

                            if (columnName == GetPropertyName(() => CalcItemIS))
                            {
                                if (CalcItemIS != calcItemIS)
                                {
                                    // WFOCalcTypeIS[SelectedCalcTypeIS] inserts the unit name,
                                    // bars or days, into the message.
                                    error = String.Format(Resources.ErrorSeriesLimitMaxCountAtOOSProc, WFOCalcTypeIS[SelectedCalcTypeIS], (SelectedCalcTypeOOS == 0 ? "%" : ""), CalcItemOOS, calcItemIS);
                                }
                            }
                            else if (columnName == GetPropertyName(() => CalcItemOOS))
                            {
                                if (CalcItemOOS != calcItemOOS)
                                {
                                    // For a percentage OOS, a value over 99 gets the plain maximum
                                    // message, one below the fitted value the message tied to the
                                    // IS length, and one above it the series-limit maximum; an OOS
                                    // in bars gets the series-limit maximum without a percent
                                    // sign.
                                    if (SelectedCalcTypeOOS == 0)
                                    {
                                        if (CalcItemOOS > 99)
                                        {
                                            error = String.Format(ORWizard.Properties.Resources.ErrorMaxOOSProc);
                                        }
                                        else if (CalcItemOOS < calcItemOOS)
                                        {
                                            error = String.Format(ORWizard.Properties.Resources.ErrorMaxOOSProcAtIS, CalcItemIS, WFOCalcTypeIS[SelectedCalcTypeIS], calcItemOOS);
                                        }
                                        else
                                        {
                                            error = String.Format(ORWizard.Properties.Resources.ErrorSeriesLimitMaxOOSProc, "%", calcItemOOS);
                                        }
                                    }
                                    else
                                    {
                                        error = String.Format(ORWizard.Properties.Resources.ErrorSeriesLimitMaxOOSProc, "", calcItemOOS);
                                    }

                                }
                            }
                        }
                    }
                }
                return error;
            }
        }
        /// <summary>
        /// Recomputes the page error flag and ErrorWFO, clearing the text first. Before any samples
        /// exist it asks the indexer about the four editable properties in WFO mode and reports no
        /// error in matrix mode, leaving ErrorWFO empty; after samples arrive it builds a single
        /// message from the sample count and the current settings.
        /// </summary>
        public bool GetHasErrors()
        {
            ErrorWFO = String.Empty;
            if (_samples == null)
            {
                if (!IsMO)
                {
                    string[] errors = new string[] { GetPropertyName(() => CalcRuns), GetPropertyName(() => CalcOOS), GetPropertyName(() => CalcItemIS), GetPropertyName(() => CalcItemOOS) };
                    return errors.Any(s => !String.IsNullOrWhiteSpace(this[s]));
                }
                else
                {
                    return false;
                }
            }
            else

            {
                // By runs or in matrix mode, an error is reported only for an empty result: a run
                // count (CalcRuns, or the upper runs bound in matrix mode) at or above CountBars
                // gives the series-limit text, any other the length text.
                if (ByRuns || IsMO)
                {
                    if (_samples.Count == 0)
                    {
                        double val = !IsMO ? CalcRuns : RunsNumber.EndValue;
                        if (val >= CountBars)
                        {
                            ErrorWFO = String.Format(ORWizard.Properties.Resources.ErrorWFORuns_SeriesLimit, CountBars);
                        }
                        else
                        {
                            ErrorWFO = Properties.Resources.ErrorWFORuns_Length;
                        }
                    }
                }
                else if (SelectedCalcTypeOOS == 0 && CalcItemOOS > 99)
                {
                    ErrorWFO = String.Format(ORWizard.Properties.Resources.ErrorMaxOOSProc);
                }
                else if (_samples.Count == 0)
                {   //Error
                    if (SelectedCalcTypeIS == 0)
                    {
                        ErrorWFO = String.Format(ORWizard.Properties.Resources.ErrorWFOBars_Length, CountBars, (SelectedCalcTypeOOS == 0 ? "%" : ""));
                    }
                    else
                    {
                        ErrorWFO = String.Format(ORWizard.Properties.Resources.ErrorWFODays_Length, TotalDays.ToString(), (SelectedCalcTypeOOS == 0 ? "%" : ""));
                    }
                }
                return !string.IsNullOrWhiteSpace(ErrorWFO);
            }
        }
        #endregion Errors and Check

        #region Realtime Anchored

        /// <summary>
        /// is_anchored is part of every WFO request, so a change notifies and recalculates.
        /// </summary>
        public bool Anchored { 
            get { return _anchored; }
            set 
            { 
                _anchored = value;
                OnPropertyChanged(() => Anchored); 
                ReCalcWFOParams();
            } 
        }
        /// <summary>The robustness criteria the optimizer keeps (IWFOptimizer/IMOOptimizer.RobustnessSettings).</summary>
        public string RobustnessSettings { get; set; }

        /// <summary>
        /// Changes only notify; the value is not part of a sample request and reaches the
        /// optimizers through SaveToContainer.
        /// </summary>
        public bool NeedForecast
        {
            get { return _needForecast; }
            set
            {
                _needForecast = value;
                OnPropertyChanged(() => NeedForecast);
            }
        }
        /// <summary>
        /// Switching modes changes which fields are shown and validated, so every dependent
        /// property is raised again; a recalculation starts only when the last result is complete
        /// and carries errors.
        /// </summary>
        public bool ByRuns
        {
            get { return _ByRuns; }
            set
            {
                _ByRuns = value;
                OnPropertyChanged(() => ByRuns);
                OnPropertyChanged(() => IsOOSProc);
                OnPropertyChanged(() => IsViewProcOOS);
                OnPropertyChanged(() => IsViewDateInterval);
                OnPropertyChanged(() => IsViewRoundMethod);
                OnPropertyChanged(() => CalcItemIS);
                OnPropertyChanged(() => CalcItemOOS);
                OnPropertyChanged(() => CalcRuns);
                OnPropertyChanged(() => CalcOOS);
                if (IsWFOCalced && IsHasErrorsWFO)
                {
                    ReCalcWFOParams();
                }
            }
        }

        /// <summary>
        /// Starts at 1, days; Init and IsIntervalTypeAll may set it to 0, bars. The setter passes
        /// isChangeType so that without an optimizer the IS/OOS lengths are rebuilt from the run
        /// count in the new unit.
        /// </summary>
        private int _selectedCalcTypeIS = 1;
        public int SelectedCalcTypeIS
        {
            get { return _selectedCalcTypeIS; }
            set
            {
                _selectedCalcTypeIS = value;
                OnPropertyChanged(() => SelectedCalcTypeIS);
                OnPropertyChanged(() => IsViewDateInterval);
                OnPropertyChanged(() => IsRoundBars);
                OnPropertyChanged(() => CalcItemIS);
                OnPropertyChanged(() => CalcItemOOS);
                OnPropertyChanged(() => CalcRuns);
                OnPropertyChanged(() => CalcOOS);
                ReCalcWFOParams(true);
            }
        }
        /// <summary>
        /// Changing the OOS unit raises the fields whose meaning depends on it and recalculates
        /// without isChangeType, so explicit lengths stay primary unless ByRuns.
        /// </summary>
        public int SelectedCalcTypeOOS
        {
            get { return _selectedCalcTypeOOS; }
            set
            {
                _selectedCalcTypeOOS = value;

                OnPropertyChanged(() => SelectedCalcTypeOOS);
                OnPropertyChanged(() => IsViewProcOOS);
                OnPropertyChanged(() => IsOOSProc);
                OnPropertyChanged(() => CalcItemIS);
                OnPropertyChanged(() => CalcItemOOS);
                OnPropertyChanged(() => CalcRuns);
                OnPropertyChanged(() => CalcOOS);
                ReCalcWFOParams();
            }
        }

        /// <summary>
        /// True when OOS is read as a percentage: in by-runs mode, or when SelectedCalcTypeOOS is
        /// 0.
        /// </summary>
        public bool IsOOSProc
        {
            get
            {
                return ByRuns || (!ByRuns && SelectedCalcTypeOOS == 0);
            }
        }

        /// <summary>
        /// Used as total by the local conversions for bar intervals until Init stores the
        /// optimizer's bar count.
        /// </summary>
        private int _countBars = 6692;
        public int CountBars
        {
            get { return _countBars; }
            set
            {
                _countBars = value;
                OnPropertyChanged(() => CountBars);
            }
        }

        private int _maxStepCount = 20;
        public int MaxStepCount
        {
            get { return _maxStepCount; }
            set
            {
                _maxStepCount = value;
                OnPropertyChanged(() => MaxStepCount);
            }
        }

        /// <summary>
        /// Setting either explicit length raises both, because the validation text of each depends
        /// on the other, and recalculates.
        /// </summary>
        private int _calcItemIS = 1;
        public int CalcItemIS
        {
            get { return _calcItemIS; }
            set
            {
                _calcItemIS = value;
                OnPropertyChanged(() => CalcItemIS);
                OnPropertyChanged(() => CalcItemOOS);
                ReCalcWFOParams();
            }
        }
        private int _calcItemOOS = 50;
        public int CalcItemOOS
        {
            get { return _calcItemOOS; }
            set
            {
                _calcItemOOS = value;
                OnPropertyChanged(() => CalcItemOOS);
                OnPropertyChanged(() => CalcItemIS);
                ReCalcWFOParams();
            }
        }

        /// <summary>
        /// Stored as the current value of RunsNumber, so the runs field and that Input share one
        /// value; 1 is returned while RunsNumber is null.
        /// </summary>
        public int CalcRuns
        {
            get
            {
                return RunsNumber == null ? 1 : (int)RunsNumber.CurrentValue;
            }
            set
            {
                if (RunsNumber != null)
                {
                    RunsNumber.CurrentValue = value;
                    OnPropertyChanged(() => CalcRuns);
                    OnPropertyChanged(() => CalcOOS);
                    OnPropertyChanged(() => CountRunsView);
                    ReCalcWFOParams();
                }
            }
        }
        /// <summary>
        /// Backed by OutOfSample.CurrentValue in the same way, with 50 returned while OutOfSample
        /// is null.
        /// </summary>
        public int CalcOOS
        {
            get
            {
                return OutOfSample == null ? 50 : (int)OutOfSample.CurrentValue;
            }
            set
            {
                if (OutOfSample != null)
                {
                    OutOfSample.CurrentValue = value;
                    OnPropertyChanged(() => CalcOOS);
                    OnPropertyChanged(() => CalcRuns);
                    OnPropertyChanged(() => CountOOSView);
                    ReCalcWFOParams();
                }
            }
        }

        /// <summary>
        /// Clearing the flag first ends the polling loop and makes callbacks already queued by it
        /// skip their COM calls; then the Input handlers are detached and the cached interfaces
        /// released and cleared, while the manager reference is only set to null.
        /// </summary>
        public void Dispose()
        {
            _jobCalcWFOSamples = false;
            if (OutOfSample.isPropertyChanged) { OutOfSample.PropertyChanged -= OptimizeVM_PropertyChanged; }
            if (RunsNumber.isPropertyChanged) { RunsNumber.PropertyChanged -= OptimizeVM_PropertyChanged; }
            IOptManager = null;
            COMUtils.ReleaseComRef<OptimizeManager.interop.IOptAlgorithmProps>(_iOptAlgProps);
            _iOptAlgProps = null;
            COMUtils.ReleaseComRef<OptimizeManager.interop.IWFOptimizer>(_iWFOOpt);
            _iWFOOpt = null;
            COMUtils.ReleaseComRef<OptimizeManager.interop.IMOOptimizer>(_iMOOpt);
            _iMOOpt = null;
        }
        #endregion Realtime Anchored

        #region Calc view WFO
        /// <summary>
        /// Before any result the entered run count is shown; after one, the number of samples, or 1
        /// when the result is empty.
        /// </summary>
        public int CountRunsView
        {
            get
            {
                if (_samples == null)
                {
                    return CalcRuns;
                }
                else
                {
                    return !_samples.Any() ? 1 : _samples.Count;
                }
            }
        }

        /// <summary>
        /// Before any result CountOOSView mirrors CalcOOS; after one it returns the value
        /// ApplyCalcWFO stored.
        /// </summary>
        private int _countOOSView = 50;
        public int CountOOSView { 
            get { 
                if(_samples == null)
                {
                    return CalcOOS;
                }
                else
                {
                    return _countOOSView;
                }
            }
            set { 
                _countOOSView = value;
                OnPropertyChanged(() => CountOOSView);
            }
        }

        /// <summary>
        /// Order matches SelectedCalcTypeIS, index 0 bars and index 1 days; error messages index it
        /// directly.
        /// </summary>
        private string[] _WFOCalcTypeIS = new string[] { ORWizard.Properties.Resources.WFOBars, ORWizard.Properties.Resources.WFODays };
        public string[] WFOCalcTypeIS
        {
            get { return _WFOCalcTypeIS; }
            set
            {
                _WFOCalcTypeIS = value;
                OnPropertyChanged(() => WFOCalcTypeIS);
            }
        }

        bool _isIntervalTypeAll = true;
        /// <summary>
        /// A series under two days never offers both types, whatever was stored; setting false also
        /// forces bar intervals.
        /// </summary>
        public bool IsIntervalTypeAll
        {
            get 
            {
                if(TotalDays < 2){ return false; }
                return _isIntervalTypeAll; 
            }
            set
            {
                _isIntervalTypeAll = value;
                if(!value){
                    SelectedCalcTypeIS = 0;
                }
                OnPropertyChanged(() => IsIntervalTypeAll);
                OnPropertyChanged(() => IsViewRoundMethod);
            }
        }

        /// <summary>
        /// The rounding choice is shown only by runs and only when both interval types are allowed.
        /// </summary>
        public bool IsViewRoundMethod
        {
            get
            {
                return ByRuns && IsIntervalTypeAll;
            }
        }

        /// <summary>
        /// Order matches SelectedCalcTypeOOS: index 0 the percent-of-first-run label, index 1 the
        /// explicit-length label.
        /// </summary>
        private string[] _WFOCalcTypeOOS = new string[] { ORWizard.Properties.Resources.WFOPercOfFirstRun, ORWizard.Properties.Resources.WFOSameAsIS };
        public string[] WFOCalcTypeOOS
        {
            get { return _WFOCalcTypeOOS; }
            set
            {
                _WFOCalcTypeOOS = value;
                OnPropertyChanged(() => WFOCalcTypeOOS);
            }
        }

        public bool IsViewProcOOS
        {
            get
            {
                return ByRuns || SelectedCalcTypeOOS == 0;
            }
        }
        /// <summary>
        /// Date intervals are shown by runs or when IS is measured in days.
        /// </summary>
        public bool IsViewDateInterval
        {
            get
            {
                return ByRuns || SelectedCalcTypeIS == 1;
            }
        }
        /// <summary>
        /// Two-way alias of SelectedCalcTypeIS: true means bars (0), false days (1).
        /// </summary>
        public bool IsRoundBars
        {
            get { return SelectedCalcTypeIS == 0; }
            set
            {
                SelectedCalcTypeIS = value ? 0 : 1;
            }
        }

        private string _errorWFO = "";
        public Input OutOfSample { get; set; }
        public Input RunsNumber { get; set; }

        private DateTime _seriesDTFrom = new DateTime(2016, 8, 31, 15, 15, 0); //DateTime Данный в сериях для базового тикера
        private DateTime _seriesDTTo = new DateTime(2018, 7, 19, 15, 15, 0); //DateTime Данный в сериях для базового тикера

        /// <summary>
        /// Either bound recalculates with isChangeType, because the day count behind TotalDays may
        /// change.
        /// </summary>
        public DateTime SeriesDTFrom { 
            get { return _seriesDTFrom; }
            set { 
                _seriesDTFrom = value; 
                OnPropertyChanged(() => SeriesDTFrom);
                ReCalcWFOParams(true);
            }
        }
        public DateTime SeriesDTTo { 
            get { return _seriesDTTo; } 
                set { _seriesDTTo = value; 
                OnPropertyChanged(() => SeriesDTTo);
                ReCalcWFOParams(true);
            }
        }
        /// <summary>
        /// Until _totalDays is set, this is the whole days between the two dates rounded down, so
        /// 10.6 days give 10; after Init or a result the optimizer's count is used.
        /// </summary>
        public uint TotalDays
        {
            get
            {
                if (!_totalDays.HasValue) { return (uint)Math.Floor((SeriesDTTo - SeriesDTFrom).TotalDays); }
                return _totalDays.Value;
            }
        }

        /// <summary>
        /// Acts only on a real change: both Input objects switch between single value and range,
        /// and new samples are requested directly through SendCalcSamples, without the local
        /// conversion or error refresh of ReCalcWFOParams.
        /// </summary>
        public bool IsMO { 
            get{ return  _isMO;}
            set
            {
                if (_isMO != value)
                {
                    _isMO = value;
                    OnPropertyChanged(() => IsMO);
                    RunsNumber.IsRange = _isMO;
                    OutOfSample.IsRange = _isMO;
                    SendCalcSamples();
                }
            } 
        }

        /// <summary>
        /// True from a request being built in SendCalcSamples until ApplyCalcWFO accepts a result
        /// carrying the latest id.
        /// </summary>
        public bool IsAwaitResultWFO { get { return _isAwaitResultWFO; } set { _isAwaitResultWFO = value; OnPropertyChanged(() => IsAwaitResultWFO); } }
        
        /// <summary>
        /// Set from GetHasErrors by ReCalcWFOParams and ApplyCalcWFO; SaveToContainer skips the WFO
        /// settings while it is true.
        /// </summary>
        public bool IsHasErrorsWFO { get { return _isHasErrorsWFO; } set { _isHasErrorsWFO = value; OnPropertyChanged(() => IsHasErrorsWFO); } }
        private bool _isHasErrorsWFO = false;
        public string ErrorWFO { get { return _errorWFO; } set { _errorWFO = value; OnPropertyChanged(() => ErrorWFO); } }

        /// <summary>
        /// While either flag is true, SendCalcSamples sends no request and SaveToContainer skips
        /// the matrix settings.
        /// </summary>
        public bool IsHasErrorsMORuns { get { return _isHasErrorsMORuns; } set { _isHasErrorsMORuns = value; OnPropertyChanged(() => IsHasErrorsMORuns); } }
        public bool IsHasErrorsMOOOS { get { return _isHasErrorsMOOOS; } set { _isHasErrorsMOOOS = value; OnPropertyChanged(() => IsHasErrorsMOOOS); } }

        /// <summary>
        /// Starts true; SendCalcSamples clears it with each request and the poller sets it again
        /// once the latest id is done.
        /// </summary>
        public bool IsWFOCalced { get { return _isWFOCalced; } set { _isWFOCalced = value; OnPropertyChanged(() => IsWFOCalced); } }
        private bool _isWFOCalced = true;

        private bool _isShowTable = false;
        public bool IsShowTable { get { return _isShowTable; } set { _isShowTable = value; OnPropertyChanged(() => IsShowTable); } }

        /// <summary>
        /// Guards the check-and-set of isReCalcing in ReCalcWFOParams.
        /// </summary>
        private object syncReCalc = new object();

        public System.Data.DataTable WFOTable { get; set; }
        /// <summary>
        /// Exposes the default view of the latest table, or null before any result; ApplyCalcWFO
        /// raises its change after replacing WFOTable.
        /// </summary>
        public System.Data.DataView WFOView { 
            get 
            { 
                return WFOTable == null ? null : WFOTable.DefaultView; 
            } 
        }

        #endregion

        #region MOOpt
        /// <summary>
        /// Counts the values in a stepped range including both ends and a shortened last step: 5 to
        /// 30 step 5 gives 25 / 5 = 5 plus 1, so 6; 10 to 20 step 3 gives 3.33, floor 3 plus 2, so
        /// 5 (10, 13, 16, 19, 20). A descending range needs a negative step. A zero step or no
        /// range counts 1, and a step pointing away from the end leaves 0, which is raised to 1.
        /// </summary>
        public decimal GetStepCount(decimal start, decimal end, decimal step, bool isRange)
        {
            decimal stepCount = 0;
            if (step != 0 && isRange != false)
            {
                if (start < end && step > 0)
                {
                    // Both branches shift the range to start at 0, leaving its length end − start
                    // in end; −5 to 5 becomes 0 to 10.
                    if (start < 0)
                    {
                        end += Math.Abs(start);
                        start = 0;
                    }
                    else
                    {
                        end -= start;
                        start = 0;
                    }
                    decimal calc = end / step; ;
                    stepCount = Math.Floor(calc) + (calc - Math.Floor(calc) != 0 ? 2 : 1);
                }
                else if (start > end && step < 0)
                {
                    if (end < 0)
                    {
                        start += Math.Abs(end);
                        end = 0;
                    }
                    else
                    {
                        start -= end;
                        end = 0;
                    }
                    decimal calc = start / Math.Abs(step);
                    stepCount = Math.Floor(calc) + (calc - Math.Floor(calc) != 0 ? 2 : 1);
                }
            }
            else
            {
                stepCount = 1;
            }
            stepCount = isRange ? stepCount > 0 ? stepCount : 1 : 1;
            return stepCount;
        }
        #endregion

        /// <summary>
        /// Reacts to Input changes only in matrix mode. Without an optimizer it waits for the name
        /// GetPropertyName gives for "InputAllChange"; with one it reacts only to EndValue, the
        /// bound a matrix request sends.
        /// </summary>
        void OptimizeVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Input input = sender as Input;
            if (input != null && IsMO)
            {
                if ((IWFOOpt == null && e.PropertyName == Notify.GetPropertyName(() => "InputAllChange"))
                    ||
                    (IWFOOpt != null && e.PropertyName == Notify.GetPropertyName(() => input.EndValue))
                    )
                {
                    ReCalcWFOParams();
                }
            }
        }

        #region ICustomDataGridView
        public void GetCellStyle(CustomDataGridView sender, System.Drawing.Rectangle cellBounds, string columnName, object value, int colIndex, int rowIndex, bool isSelected, out Color foreColor, out Brush backBrush, out System.Drawing.Font font, Color defaultForeColor, Brush defaultBackBrush, System.Drawing.Font defaultFont, ETypeTextSize typeTextSize, bool isTemplateApplied)
        {
            backBrush = defaultBackBrush;
            foreColor = defaultForeColor;
            font = defaultFont;
            // Only data cells are styled and headers keep the defaults; IS columns are green and
            // OOS columns blue, each a darker shade when selected.
            if (colIndex > -1 && rowIndex > -1)
            {
                foreColor = Color.Black;
                backBrush = (columnName == Resources.ColumnBeginIS || columnName == Resources.ColumnEndIS) ? isSelected ? Color.FromArgb(113, 186, 113).ToBrush() : Color.LightGreen.ToBrush() : isSelected? Color.FromArgb(135, 168, 178).ToBrush() : Color.LightBlue.ToBrush();
            }
        }

        public Brush GetRowBackBrush(CustomDataGridView sender, int rowIndex, bool isSelected, Brush defaultBrush, bool isTemplateApplied)
        {
            return defaultBrush;
        }

        /// <summary>
        /// Обработчик события GetBorderLine - для задания карандаша для рисования границ ячеек
        /// </summary>
        /// <param name="sender">In: CustomDataGridView - объект-инициатор запроса</param>
        /// <param name="colIndex">In: int - индекс столбца ячейки</param>
        /// <param name="rowIndex">In: int - индекс строки ячейки</param>
        /// <param name="isSelected">In: bool - призрак является ли текущая строка выделенной</param>
        /// <param name="defaultBrush">In: SimplesNET.SimplesWinForms.Thickness<Pen> - кисть для закраски границ ячейки</param>
        /// <param name="defaultWidth">In: SimplesNET.SimplesWinForms.Thickness<int> - для задания толщины границ ячейки</param>
        /// <param name="isTemplateApplied">In: bool - флаг выбора шаблона для данной таблицы</param>
        /// <returns>Возвращает карандаш для рисования границ ячеек</returns>
        public BrineLia.SimplesWinForms.Thickness<Pen> GetBorderLine(CustomDataGridView sender, string columnName, int colIndex, int rowIndex, bool isSelected, BrineLia.SimplesWinForms.Thickness<Brush> defaultBrush, BrineLia.SimplesWinForms.Thickness<float> defaultWidth, bool isTemplateApplied)
        {
            // Builds four new pens from the default brushes and widths, in top, left, right and
            // bottom order.
            return new BrineLia.SimplesWinForms.Thickness<Pen>(new Pen(defaultBrush.Top, defaultWidth.Top),
                                        new Pen(defaultBrush.Left, defaultWidth.Left),
                                        new Pen(defaultBrush.Right, defaultWidth.Right),
                                        new Pen(defaultBrush.Bottom, defaultWidth.Bottom));
        }
        #endregion
    }
}
