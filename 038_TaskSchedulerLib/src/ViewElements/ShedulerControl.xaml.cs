/*
 * Lets a user describe when a scheduled task runs: a one-time, daily, weekly or monthly trigger,
 * the months, days and weekdays it fires on, repeat counts, start time, a backup folder and the
 * task's name. Nearly all state is kept in dependency properties that the XAML binds to. Change
 * callbacks make the TypeScheduler enum and its four IsCheck flags, and TypeMonthScheduler with
 * its two flags, behave like radio groups. The selection collections are watched item by item
 * through PropertyChanged, and each change recomputes an IsXSelectAny flag and then calls
 * CheckIsSavePossibly, which writes IsValidate. Commands handle renaming the task with commit or
 * rollback and picking the backup folder, and a few input handlers filter the name text and add
 * Space-key behaviour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using BrineLia;
using System.Text.RegularExpressions;
using Microsoft.WindowsAPICodePack.Dialogs;
using TaskSchedulerLib.Interfaces;
using TaskSchedulerLib.EnumTypes;
using Xceed.Wpf.Toolkit;
using System.Globalization;

namespace TaskSchedulerLib.ViewElements
{
    /// <summary>
    /// Interaction logic for ShedulerControl.xaml
    /// </summary>
    public partial class ShedulerControl : UserControl
    {
        #region Properties

        /// <summary>
        /// Каталог резервных копий
        /// </summary>
        public string PathBackup
        {
            get { return (string)GetValue(PathBackupProperty); }
            set { SetValue(PathBackupProperty, value); }
        }
        /// <summary>
        /// The default is the user's Personal (Documents) folder, read once when the property is
        /// registered, so every instance starts from the same path. SelectBackupFilePathCommand
        /// uses the current value as the dialog's starting folder and writes the chosen folder back
        /// here.
        /// </summary>
        public static readonly DependencyProperty PathBackupProperty =
        DependencyProperty.Register("PathBackup", typeof(string), typeof(ShedulerControl), new UIPropertyMetadata(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)));


        /// <summary>
        /// Видимость кнопки для выбора резервной копии
        /// </summary>
        public Visibility VisiblePathBackup
        {
            get { return (Visibility)GetValue(VisiblePathBackupProperty); }
            set { SetValue(VisiblePathBackupProperty, value); }
        }
        public static readonly DependencyProperty VisiblePathBackupProperty =
        DependencyProperty.Register("VisiblePathBackup", typeof(Visibility), typeof(ShedulerControl), new UIPropertyMetadata(Visibility.Visible));


        /// <summary>
        /// Название задачи на создание
        /// </summary>
        public string TaskName
        {
            get { return (string)GetValue(TaskNameProperty); }
            set { SetValue(TaskNameProperty, value); }
        }
        /// <summary>
        /// Starts empty. EditNameTaskCommand takes a snapshot of it, CancelEditNameCommand restores
        /// that snapshot, and ApplyEditNameCommand only becomes available when the value is
        /// non-blank and does not collide with TaskNamesExisting.
        /// </summary>
        public static readonly DependencyProperty TaskNameProperty =
        DependencyProperty.Register("TaskName", typeof(string), typeof(ShedulerControl), new UIPropertyMetadata(""));


        /// <summary>
        /// Существующие задачи
        /// </summary>
        public IEnumerable<string> TaskNamesExisting
        {
            get { return (IEnumerable<string>)GetValue(TaskNamesExistingProperty); }
            set { SetValue(TaskNamesExistingProperty, value); }
        }
        /// <summary>
        /// A null collection turns the duplicate-name check in ApplyEditNameCommand off. Otherwise
        /// every space is removed from both sides before an ordinal, case-sensitive comparison.
        /// </summary>
        public static readonly DependencyProperty TaskNamesExistingProperty =
        DependencyProperty.Register("TaskNamesExisting", typeof(IEnumerable<string>), typeof(ShedulerControl), new UIPropertyMetadata(null));




        /// <summary>
        /// Происходит ли редактирование имени задачи
        /// </summary>
        public bool IsEditName
        {
            get { return (bool)GetValue(IsEditNameProperty); }
            private set { SetValue(IsEditNameProperty, value); }
        }
        /// <summary>
        /// True from EditNameTaskCommand until ApplyEditNameCommand or CancelEditNameCommand runs,
        /// and those three commands are the only code in this class that changes it. While it is
        /// true, CheckIsSavePossibly always writes IsValidate as false.
        /// </summary>
        public static readonly DependencyProperty IsEditNameProperty =
        DependencyProperty.Register("IsEditName", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(false));




        /// <summary>
        /// Тип планировщика
        /// </summary>
        public TypeScheduler TypeScheduler
        {
            get { return (TypeScheduler)GetValue(TypeSchedulerProperty); }
            set { SetValue(TypeSchedulerProperty, value); }
        }
        /// <summary>
        /// The default OneTime matches IsCheckOneTime defaulting to true, so the radio flags and
        /// the enum agree before any callback has run.
        /// </summary>
        public static readonly DependencyProperty TypeSchedulerProperty =
        DependencyProperty.Register("TypeScheduler", typeof(TypeScheduler), typeof(ShedulerControl), new UIPropertyMetadata(TypeScheduler.OneTime, ChangingTypeScheduler));

        /// <summary>
        /// Keeps the four IsCheck flags in line with the enum: after it runs, only the flag for the
        /// current type is true. Example: switching to Weekly writes false to the OneTime, Daily
        /// and Monthly flags and true to IsCheckWeekly. Their own callbacks then see either false,
        /// or a type that already matches, so the chain stops there and does not loop.
        /// </summary>
        private static void ChangingTypeScheduler(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                // The condition amounts to "type differs, or flag not yet set". The matching flag
                // is therefore written only when it is still false, and every other flag is forced
                // to false.
                if (shCtrl.TypeScheduler != TypeScheduler.OneTime
                    || (shCtrl.TypeScheduler == TypeScheduler.OneTime && !shCtrl.IsCheckOneTime))
                    shCtrl.SetCurrentValue(IsCheckOneTimeProperty, shCtrl.TypeScheduler == TypeScheduler.OneTime);

                if (shCtrl.TypeScheduler != TypeScheduler.Daily
                    || (shCtrl.TypeScheduler == TypeScheduler.Daily && !shCtrl.IsCheckDaily))
                    shCtrl.SetCurrentValue(IsCheckDailyProperty, shCtrl.TypeScheduler == TypeScheduler.Daily);

                if (shCtrl.TypeScheduler != TypeScheduler.Weekly
                    || (shCtrl.TypeScheduler == TypeScheduler.Weekly && !shCtrl.IsCheckWeekly))
                    shCtrl.SetCurrentValue(IsCheckWeeklyProperty, shCtrl.TypeScheduler == TypeScheduler.Weekly);

                if (shCtrl.TypeScheduler != TypeScheduler.Monthly
                    || (shCtrl.TypeScheduler == TypeScheduler.Monthly && !shCtrl.IsCheckMonthly))
                    shCtrl.SetCurrentValue(IsCheckMonthlyProperty, shCtrl.TypeScheduler == TypeScheduler.Monthly);

                // Weekly caps repeats at 52 unless IsWeeklyNotCountRecur is set, and every other
                // case uses 365. The cap is recomputed only here, so changing
                // IsWeeklyNotCountRecur alone does not update it.
                if (shCtrl.TypeScheduler == TypeScheduler.Weekly && !shCtrl.IsWeeklyNotCountRecur)
                    shCtrl.SetCurrentValue(MaxCountRecurProperty, 52);
                else
                    shCtrl.SetCurrentValue(MaxCountRecurProperty, 365);

                // The save rules depend on the trigger type, so validity is re-evaluated after
                // every type change.
                shCtrl.CheckIsSavePossibly();
            }
        }



        /// <summary>
        /// Проверка одновременного выбора типа планировщика 
        /// </summary>
        protected bool IsCheckOneTime
        {
            get { return (bool)GetValue(IsCheckOneTimeProperty); }
            set { SetValue(IsCheckOneTimeProperty, value); }
        }
        public static readonly DependencyProperty IsCheckOneTimeProperty =
        DependencyProperty.Register("IsCheckOneTime", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(true, ChangingIsCheckOneTime));

        /// <summary>
        /// Reacts only when the flag becomes true, pushing OneTime into TypeScheduler. That
        /// callback then clears the other three flags. Setting the flag to false does nothing, so
        /// the enum keeps its value.
        /// </summary>
        private static void ChangingIsCheckOneTime(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                if (shCtrl.IsCheckOneTime && shCtrl.TypeScheduler != TypeScheduler.OneTime)
                    shCtrl.SetCurrentValue(TypeSchedulerProperty, TypeScheduler.OneTime);
            }
        }


        /// <summary>
        /// Проверка одновременного выбора типа планировщика 
        /// </summary>
        protected bool IsCheckDaily
        {
            get { return (bool)GetValue(IsCheckDailyProperty); }
            set { SetValue(IsCheckDailyProperty, value); }
        }
        public static readonly DependencyProperty IsCheckDailyProperty =
        DependencyProperty.Register("IsCheckDaily", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(false, ChangingIsCheckDaily));

        /// <summary>
        /// Same handshake as the OneTime flag, but for Daily.
        /// </summary>
        private static void ChangingIsCheckDaily(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                if (shCtrl.IsCheckDaily && shCtrl.TypeScheduler != TypeScheduler.Daily)
                    shCtrl.SetCurrentValue(TypeSchedulerProperty, TypeScheduler.Daily);
            }
        }


        /// <summary>
        /// Проверка одновременного выбора типа планировщика 
        /// </summary>
        protected bool IsCheckWeekly
        {
            get { return (bool)GetValue(IsCheckWeeklyProperty); }
            set { SetValue(IsCheckWeeklyProperty, value); }
        }
        public static readonly DependencyProperty IsCheckWeeklyProperty =
        DependencyProperty.Register("IsCheckWeekly", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(false, ChangingIsCheckWeekly));
        /// <summary>
        /// Same handshake as the OneTime flag, but for Weekly.
        /// </summary>
        private static void ChangingIsCheckWeekly(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                if (shCtrl.IsCheckWeekly && shCtrl.TypeScheduler != TypeScheduler.Weekly)
                    shCtrl.SetCurrentValue(TypeSchedulerProperty, TypeScheduler.Weekly);
            }
        }

        /// <summary>
        /// Проверка одновременного выбора типа планировщика 
        /// </summary>
        protected bool IsCheckMonthly
        {
            get { return (bool)GetValue(IsCheckMonthlyProperty); }
            set { SetValue(IsCheckMonthlyProperty, value); }
        }
        public static readonly DependencyProperty IsCheckMonthlyProperty =
        DependencyProperty.Register("IsCheckMonthly", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(false, ChangingIsCheckMonthly));

        /// <summary>
        /// Same handshake as the OneTime flag, but for Monthly.
        /// </summary>
        private static void ChangingIsCheckMonthly(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                if (shCtrl.IsCheckMonthly && shCtrl.TypeScheduler != TypeScheduler.Monthly)
                    shCtrl.SetCurrentValue(TypeSchedulerProperty, TypeScheduler.Monthly);
            }
        }


        /// <summary>
        /// Тип планировщика на месяц
        /// </summary>
        public TypeMonthScheduler TypeMonthScheduler
        {
            get { return (TypeMonthScheduler)GetValue(TypeMonthSchedulerProperty); }
            set { SetValue(TypeMonthSchedulerProperty, value); }
        }
        /// <summary>
        /// The default Days pairs with IsCheckMonthDays defaulting to true. Which sub-type is
        /// chosen decides what CheckIsSavePossibly requires under a Monthly trigger.
        /// </summary>
        public static readonly DependencyProperty TypeMonthSchedulerProperty =
        DependencyProperty.Register("TypeMonthScheduler", typeof(TypeMonthScheduler), typeof(ShedulerControl), new UIPropertyMetadata(TypeMonthScheduler.Days, ChangingTypeMonthScheduler));

        /// <summary>
        /// Works the same way as ChangingTypeScheduler, but for the two monthly sub-type flags.
        /// Afterwards exactly one of IsCheckMonthDays and IsCheckMonthOn matches the enum, and
        /// validity is then re-checked.
        /// </summary>
        private static void ChangingTypeMonthScheduler(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                if (shCtrl.TypeMonthScheduler != TypeMonthScheduler.Days
                    || (shCtrl.TypeMonthScheduler == TypeMonthScheduler.Days && !shCtrl.IsCheckMonthDays))
                    shCtrl.SetCurrentValue(IsCheckMonthDaysProperty, shCtrl.TypeMonthScheduler == TypeMonthScheduler.Days);

                if (shCtrl.TypeMonthScheduler != TypeMonthScheduler.On
                    || (shCtrl.TypeMonthScheduler == TypeMonthScheduler.On && !shCtrl.IsCheckMonthOn))
                    shCtrl.SetCurrentValue(IsCheckMonthOnProperty, shCtrl.TypeMonthScheduler == TypeMonthScheduler.On);

                shCtrl.CheckIsSavePossibly();
            }
        }



        /// <summary>
        /// Проверка одновременного выбора типа планировщика 
        /// </summary>
        protected bool IsCheckMonthDays
        {
            get { return (bool)GetValue(IsCheckMonthDaysProperty); }
            set { SetValue(IsCheckMonthDaysProperty, value); }
        }
        public static readonly DependencyProperty IsCheckMonthDaysProperty =
        DependencyProperty.Register("IsCheckMonthDays", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(true, ChangingIsCheckMonthDays));

        /// <summary>
        /// Setting this flag to true selects the Days sub-type; setting it to false is ignored.
        /// </summary>
        private static void ChangingIsCheckMonthDays(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                if (shCtrl.IsCheckMonthDays && shCtrl.TypeMonthScheduler != TypeMonthScheduler.Days)
                    shCtrl.SetCurrentValue(TypeMonthSchedulerProperty, TypeMonthScheduler.Days);
            }
        }


        /// <summary>
        /// Проверка одновременного выбора типа планировщика 
        /// </summary>
        protected bool IsCheckMonthOn
        {
            get { return (bool)GetValue(IsCheckMonthOnProperty); }
            set { SetValue(IsCheckMonthOnProperty, value); }
        }
        public static readonly DependencyProperty IsCheckMonthOnProperty =
        DependencyProperty.Register("IsCheckMonthOn", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(false, ChangingIsCheckMonthOn));

        /// <summary>
        /// Setting this flag to true selects the On sub-type; setting it to false is ignored.
        /// </summary>
        private static void ChangingIsCheckMonthOn(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                if (shCtrl.IsCheckMonthOn && shCtrl.TypeMonthScheduler != TypeMonthScheduler.On)
                    shCtrl.SetCurrentValue(TypeMonthSchedulerProperty, TypeMonthScheduler.On);
            }
        }


        /// <summary>
        /// Данные введены корректно
        /// </summary>
        public bool IsValidate
        {
            get { return (bool)GetValue(IsValidateProperty); }
            set { SetValue(IsValidateProperty, value); }
        }
        /// <summary>
        /// Two writers share this property: CheckIsSavePossibly and the validation-error handler on
        /// SPath set up in the constructor. Each write replaces the other's result, so the value
        /// reflects whichever ran last.
        /// </summary>
        public static readonly DependencyProperty IsValidateProperty =
        DependencyProperty.Register("IsValidate", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(true));

        /// <summary>
        /// Коллекция выбора дней
        /// </summary>
        public IEnumerable<IDaySelect> DaysSelect
        {
            get { return (IEnumerable<IDaySelect>)GetValue(DaysSelectProperty); }
            set { SetValue(DaysSelectProperty, value); }
        }
        public static readonly DependencyProperty DaysSelectProperty =
        DependencyProperty.Register("DaysSelect", typeof(IEnumerable<IDaySelect>), typeof(ShedulerControl), new UIPropertyMetadata(null, ChangingDaysSelect));

        /// <summary>
        /// Moves the PropertyChanged subscription from the old collection's items to the new one's.
        /// Items that are not a Notify are skipped. Only the items present at the moment of
        /// assignment are watched, because the collection itself is not observed. IsDaysSelectAny
        /// is not recomputed here; it changes only when an item raises PropertyChanged.
        /// </summary>
        private static void ChangingDaysSelect(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                if (ev.OldValue != null && ev.OldValue is IEnumerable<IDaySelect>)
                {
                    var oldValue = ev.OldValue as IEnumerable<IDaySelect>;
                    foreach (IDaySelect s in oldValue)
                    {
                        // An old item is unsubscribed only when its isPropertyChanged flag is
                        // true.
                        if (!ReferenceEquals(s as Notify, null) && (s as Notify).isPropertyChanged)
                            (s as Notify).PropertyChanged -= shCtrl.DaysSelect_PropertyChanged;
                    }
                }

                if (ev.NewValue != null && ev.NewValue is IEnumerable<IDaySelect>)
                {
                    var newValue = ev.NewValue as IEnumerable<IDaySelect>;
                    foreach (IDaySelect s in newValue)
                    {
                        if (!ReferenceEquals(s as Notify, null))
                            (s as Notify).PropertyChanged += shCtrl.DaysSelect_PropertyChanged;
                    }
                }


            }
        }



        /// <summary>
        /// Введены корректные данные для типа запуска по дням месяца
        /// </summary>
        public bool IsDaysSelectAny
        {
            get { return (bool)GetValue(IsDaysSelectAnyProperty); }
            private set { SetValue(IsDaysSelectAnyProperty, value); }
        }
        /// <summary>
        /// Starts true and keeps that value until some DaysSelect item raises PropertyChanged, so
        /// before that it does not reflect the collection's contents.
        /// </summary>
        public static readonly DependencyProperty IsDaysSelectAnyProperty =
        DependencyProperty.Register("IsDaysSelectAny", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(true));



        /// <summary>
        /// The months a Monthly trigger runs in. Its items are watched the same way as
        /// DaysSelect's, and any change feeds IsMonthSelectAny.
        /// </summary>
        public IEnumerable<IMonthSelect> MonthSelect
        {
            get { return (IEnumerable<IMonthSelect>)GetValue(MonthSelectProperty); }
            set { SetValue(MonthSelectProperty, value); }
        }
        public static readonly DependencyProperty MonthSelectProperty =
        DependencyProperty.Register("MonthSelect", typeof(IEnumerable<IMonthSelect>), typeof(ShedulerControl), new UIPropertyMetadata(null, ChangingMonthSelect));

        /// <summary>
        /// Same unsubscribe-then-subscribe pattern as ChangingDaysSelect, wired to
        /// MonthSelect_PropertyChanged.
        /// </summary>
        private static void ChangingMonthSelect(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                if (ev.OldValue != null && ev.OldValue is IEnumerable<IMonthSelect>)
                {
                    var oldValue = ev.OldValue as IEnumerable<IMonthSelect>;
                    foreach (IMonthSelect s in oldValue)
                    {
                        if (!ReferenceEquals(s as Notify, null) && (s as Notify).isPropertyChanged)
                            (s as Notify).PropertyChanged -= shCtrl.MonthSelect_PropertyChanged;
                    }
                }

                if (ev.NewValue != null && ev.NewValue is IEnumerable<IMonthSelect>)
                {
                    var newValue = ev.NewValue as IEnumerable<IMonthSelect>;
                    foreach (IMonthSelect s in newValue)
                    {
                        if (!ReferenceEquals(s as Notify, null))
                            (s as Notify).PropertyChanged += shCtrl.MonthSelect_PropertyChanged;
                    }
                }
            }
        }


        /// <summary>
        /// Введены корректные данные по месяцам для типа запуска по дням месяца
        /// </summary>
        public bool IsMonthSelectAny
        {
            get { return (bool)GetValue(IsMonthSelectAnyProperty); }
            private set { SetValue(IsMonthSelectAnyProperty, value); }
        }
        /// <summary>
        /// Starts true, like the other IsXSelectAny flags, and is only refreshed by item change
        /// events.
        /// </summary>
        public static readonly DependencyProperty IsMonthSelectAnyProperty =
        DependencyProperty.Register("IsMonthSelectAny", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(true));



        /// <summary>
        /// Day numbers for the Days sub-type of a Monthly trigger. Any change feeds
        /// IsDaysNumSelectAny.
        /// </summary>
        public IEnumerable<IDayNumSelect> DaysNumSelect
        {
            get { return (IEnumerable<IDayNumSelect>)GetValue(DaysNumSelectProperty); }
            set { SetValue(DaysNumSelectProperty, value); }
        }
        public static readonly DependencyProperty DaysNumSelectProperty =
        DependencyProperty.Register("DaysNumSelect", typeof(IEnumerable<IDayNumSelect>), typeof(ShedulerControl), new UIPropertyMetadata(null, ChangingDaysNumSelect));

        /// <summary>
        /// Same unsubscribe-then-subscribe pattern, wired to DaysNumSelect_PropertyChanged.
        /// </summary>
        private static void ChangingDaysNumSelect(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                if (ev.OldValue != null && ev.OldValue is IEnumerable<IDayNumSelect>)
                {
                    var oldValue = ev.OldValue as IEnumerable<IDayNumSelect>;
                    foreach (IDayNumSelect s in oldValue)
                    {
                        if (!ReferenceEquals(s as Notify, null) && (s as Notify).isPropertyChanged)
                            (s as Notify).PropertyChanged -= shCtrl.DaysNumSelect_PropertyChanged;
                    }
                }

                if (ev.NewValue != null && ev.NewValue is IEnumerable<IDayNumSelect>)
                {
                    var newValue = ev.NewValue as IEnumerable<IDayNumSelect>;
                    foreach (IDayNumSelect s in newValue)
                    {
                        if (!ReferenceEquals(s as Notify, null))
                            (s as Notify).PropertyChanged += shCtrl.DaysNumSelect_PropertyChanged;
                    }
                }
            }
        }



        /// <summary>
        /// Введены корректные данные для типа запуска по дням месяца, указывая номер дня
        /// </summary>
        public bool IsDaysNumSelectAny
        {
            get { return (bool)GetValue(IsDaysNumSelectAnyProperty); }
            private set { SetValue(IsDaysNumSelectAnyProperty, value); }
        }
        public static readonly DependencyProperty IsDaysNumSelectAnyProperty =
        DependencyProperty.Register("IsDaysNumSelectAny", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(true));




        /// <summary>
        /// Список выбора дней недели
        /// </summary>
        public IEnumerable<IDaysOnWeekSelect> DaysOnWeekSelect
        {
            get { return (IEnumerable<IDaysOnWeekSelect>)GetValue(DaysOnWeekSelectProperty); }
            set { SetValue(DaysOnWeekSelectProperty, value); }
        }
        public static readonly DependencyProperty DaysOnWeekSelectProperty =
        DependencyProperty.Register("DaysOnWeekSelect", typeof(IEnumerable<IDaysOnWeekSelect>), typeof(ShedulerControl), new UIPropertyMetadata(null, ChangingDaysOnWeekSelect));

        /// <summary>
        /// Same unsubscribe-then-subscribe pattern, wired to DaysOnWeekSelect_PropertyChanged. This
        /// collection is consulted only for the On sub-type.
        /// </summary>
        private static void ChangingDaysOnWeekSelect(DependencyObject obj, DependencyPropertyChangedEventArgs ev)
        {
            var shCtrl = obj as ShedulerControl;
            if (!ReferenceEquals(shCtrl, null))
            {
                if (ev.OldValue != null && ev.OldValue is IEnumerable<IDaysOnWeekSelect>)
                {
                    var oldValue = ev.OldValue as IEnumerable<IDaysOnWeekSelect>;
                    foreach (IDaysOnWeekSelect s in oldValue)
                    {
                        if (!ReferenceEquals(s as Notify, null) && (s as Notify).isPropertyChanged)
                            (s as Notify).PropertyChanged -= shCtrl.DaysOnWeekSelect_PropertyChanged;
                    }
                }

                if (ev.NewValue != null && ev.NewValue is IEnumerable<IDaysOnWeekSelect>)
                {
                    var newValue = ev.NewValue as IEnumerable<IDaysOnWeekSelect>;
                    foreach (IDaysOnWeekSelect s in newValue)
                    {
                        if (!ReferenceEquals(s as Notify, null))
                            (s as Notify).PropertyChanged += shCtrl.DaysOnWeekSelect_PropertyChanged;
                    }
                }
            }
        }




        /// <summary>
        /// Введены корректные данные для типа запуска по дням месяца, указывая число и день на неделе
        /// </summary>
        public bool IsDaysOnWeekSelectAny
        {
            get { return (bool)GetValue(IsDaysOnWeekSelectAnyProperty); }
            private set { SetValue(IsDaysOnWeekSelectAnyProperty, value); }
        }
        public static readonly DependencyProperty IsDaysOnWeekSelectAnyProperty =
        DependencyProperty.Register("IsDaysOnWeekSelectAny", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(true));




        /// <summary>
        /// Синхронизировать временную зону
        /// </summary>
        public bool IsSynchronizeTimeZone
        {
            get { return (bool)GetValue(IsSynchronizeTimeZoneProperty); }
            set { SetValue(IsSynchronizeTimeZoneProperty, value); }
        }
        /// <summary>
        /// A plain value for binding; the code-behind neither reads nor reacts to it.
        /// </summary>
        public static readonly DependencyProperty IsSynchronizeTimeZoneProperty =
        DependencyProperty.Register("IsSynchronizeTimeZone", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(true));



        /// <summary>
        /// Кол-во выполненных в задаче копий
        /// </summary>
        public int CountCopies
        {
            get { return (int)GetValue(CountCopiesProperty); }
            set { SetValue(CountCopiesProperty, value); }
        }
        /// <summary>
        /// Neither CountCopies nor IsCountCopies has a change callback, so editing them never
        /// re-runs CheckIsSavePossibly.
        /// </summary>
        public static readonly DependencyProperty CountCopiesProperty =
        DependencyProperty.Register("CountCopies", typeof(int), typeof(ShedulerControl), new UIPropertyMetadata(1));



        public bool IsCountCopies
        {
            get { return (bool)GetValue(IsCountCopiesProperty); }
            set { SetValue(IsCountCopiesProperty, value); }
        }
        public static readonly DependencyProperty IsCountCopiesProperty =
        DependencyProperty.Register("IsCountCopies", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(false));




        /// <summary>
        /// Кол-во повторений задания
        /// </summary>
        public int CountRecur
        {
            get { return (int)GetValue(CountRecurProperty); }
            set { SetValue(CountRecurProperty, value); }
        }
        /// <summary>
        /// CheckIsSavePossibly requires a value of at least 1 for Daily and Weekly. There is no
        /// change callback, though, so a new count is judged only at the next re-check triggered by
        /// something else.
        /// </summary>
        public static readonly DependencyProperty CountRecurProperty =
        DependencyProperty.Register("CountRecur", typeof(int), typeof(ShedulerControl), new UIPropertyMetadata(1));



        /// <summary>
        /// Макс. кол-во повторений задания
        /// </summary>
        public int MaxCountRecur
        {
            get { return (int)GetValue(MaxCountRecurProperty); }
            set { SetValue(MaxCountRecurProperty, value); }
        }
        /// <summary>
        /// The default 365 equals the non-weekly value that ChangingTypeScheduler writes.
        /// </summary>
        public static readonly DependencyProperty MaxCountRecurProperty =
        DependencyProperty.Register("MaxCountRecur", typeof(int), typeof(ShedulerControl), new UIPropertyMetadata(365));



        /// <summary>
        /// Указывает, должен ли запускаться планировщик с учетом кол-ва повторения.
        /// </summary>
        public bool IsWeeklyNotCountRecur
        {
            get { return (bool)GetValue(IsWeeklyNotCountRecurProperty); }
            set { SetValue(IsWeeklyNotCountRecurProperty, value); }
        }
        /// <summary>
        /// Read only inside ChangingTypeScheduler, where it decides whether the Weekly cap is 52 or
        /// 365.
        /// </summary>
        public static readonly DependencyProperty IsWeeklyNotCountRecurProperty =
        DependencyProperty.Register("IsWeeklyNotCountRecur", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(false));



        /// <summary>
        /// Указывает, разрешен ли данный триггер.
        /// </summary>
        public bool IsEnableSheduler
        {
            get { return (bool)GetValue(IsEnableShedulerProperty); }
            set { SetValue(IsEnableShedulerProperty, value); }
        }
        public static readonly DependencyProperty IsEnableShedulerProperty =
        DependencyProperty.Register("IsEnableSheduler", typeof(bool), typeof(ShedulerControl), new UIPropertyMetadata(true));




        /// <summary>
        /// Время начала запуска
        /// </summary>
        public DateTime StartTime
        {
            get { return (DateTime)GetValue(StartTimeProperty); }
            set { SetValue(StartTimeProperty, value); }
        }
        /// <summary>
        /// DateTime.Now in metadata is evaluated once, when the static field initializes. Every
        /// instance therefore defaults to that same moment, not to the time the instance was
        /// created.
        /// </summary>
        public static readonly DependencyProperty StartTimeProperty =
        DependencyProperty.Register("StartTime", typeof(DateTime), typeof(ShedulerControl), new UIPropertyMetadata(DateTime.Now));


        /// <summary>
        /// Инфо для пользователя по указанию времени начала
        /// </summary>
        public string StartTimeInfo
        {
            get { return (string)GetValue(StartTimeInfoProperty); }
            set { SetValue(StartTimeInfoProperty, value); }
        }
        public static readonly DependencyProperty StartTimeInfoProperty =
        DependencyProperty.Register("StartTimeInfo", typeof(string), typeof(ShedulerControl), new UIPropertyMetadata(""));



        /// <summary>
        /// Видимость информации о неактуальности времени запуска
        /// </summary>
        public Visibility StartTimeInfoVisibility
        {
            get { return (Visibility)GetValue(StartTimeInfoVisibilityProperty); }
            set { SetValue(StartTimeInfoVisibilityProperty, value); }
        }
        public static readonly DependencyProperty StartTimeInfoVisibilityProperty =
        DependencyProperty.Register("StartTimeInfoVisibility", typeof(Visibility), typeof(ShedulerControl), new UIPropertyMetadata(Visibility.Collapsed));



        /// <summary>
        /// Максимальная дата
        /// </summary>
        public DateTime MaxDate
        {
            get { return (DateTime)GetValue(MaxDateProperty); }
            set { SetValue(MaxDateProperty, value); }
        }
        /// <summary>
        /// MaxDate and MinDate are fixed bounds handed to the XAML; no code here compares StartTime
        /// against them.
        /// </summary>
        public static readonly DependencyProperty MaxDateProperty =
        DependencyProperty.Register("MaxDate", typeof(DateTime), typeof(ShedulerControl), new UIPropertyMetadata(new DateTime(9998, 12, 30, 23, 59, 59)));

        /// <summary>
        /// Минимальная дата
        /// </summary>
        public DateTime MinDate
        {
            get { return (DateTime)GetValue(MinDateProperty); }
            set { SetValue(MinDateProperty, value); }
        }
        public static readonly DependencyProperty MinDateProperty =
        DependencyProperty.Register("MinDate", typeof(DateTime), typeof(ShedulerControl), new UIPropertyMetadata(new DateTime(1900, 1, 1, 0, 0, 0)));



        /// <summary>
        /// Формат даты и времени для вывода значения даты и времени 
        /// </summary>
        public string CustomDateTimeFormat
        {
            get { return (string)GetValue(CustomDateTimeFormatProperty); }
            set { SetValue(CustomDateTimeFormatProperty, value); }
        }
        /// <summary>
        /// Built from the culture current at registration time, for example "M/d/yyyy h:mm:ss tt"
        /// under en-US. Later culture changes do not alter the default.
        /// </summary>
        public static readonly DependencyProperty CustomDateTimeFormatProperty =
        DependencyProperty.Register("CustomDateTimeFormat", typeof(string), typeof(ShedulerControl), new UIPropertyMetadata(String.Format("{0} {1}", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern)));


        /// <summary>
        /// Содержимое в нижней части для ввода доп. параметров
        /// </summary>
        public object ContentBottom
        {
            get { return GetValue(ContentBottomProperty); }
            set { SetValue(ContentBottomProperty, value); }
        }
        /// <summary>
        /// ContentBottom, its template, its template selector and its visibility let a host place
        /// extra parameter UI at the bottom of the control. The code-behind only stores these
        /// values.
        /// </summary>
        public static readonly DependencyProperty ContentBottomProperty =
        DependencyProperty.Register("ContentBottom", typeof(object), typeof(ShedulerControl), new UIPropertyMetadata(null));


        /// <summary>
        /// Темплейт для содержимого в нижней части для ввода доп. параметров
        /// </summary>
        public DataTemplate ContentBottomTemplate
        {
            get { return (DataTemplate)GetValue(ContentBottomTemplateProperty); }
            set { SetValue(ContentBottomTemplateProperty, value); }
        }
        public static readonly DependencyProperty ContentBottomTemplateProperty =
        DependencyProperty.Register("ContentBottomTemplate", typeof(DataTemplate), typeof(ShedulerControl), new UIPropertyMetadata(null));



        /// <summary>
        /// Темплейт Selector для содержимого в нижней части для ввода доп. параметров
        /// </summary>
        public DataTemplateSelector ContentBottomTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(ContentBottomTemplateSelectorProperty); }
            set { SetValue(ContentBottomTemplateSelectorProperty, value); }
        }
        public static readonly DependencyProperty ContentBottomTemplateSelectorProperty =
        DependencyProperty.Register("ContentBottomTemplateSelector", typeof(DataTemplateSelector), typeof(ShedulerControl), new UIPropertyMetadata(null));


        /// <summary>
        /// Видимость дополнительных параметров
        /// </summary>
        public Visibility ContentBottomVisibility
        {
            get { return (Visibility)GetValue(ContentBottomVisibilityProperty); }
            set { SetValue(ContentBottomVisibilityProperty, value); }
        }
        public static readonly DependencyProperty ContentBottomVisibilityProperty =
        DependencyProperty.Register("ContentBottomVisibility", typeof(Visibility), typeof(ShedulerControl), new UIPropertyMetadata(Visibility.Collapsed));

        #endregion


        #region Algoritm

        /// <summary>
        /// The name as it was when editing started, so that CancelEditNameCommand can restore it.
        /// </summary>
        private string _oldTaskName = String.Empty;

        /// <summary>
        /// Конструктор
        /// </summary>
        public ShedulerControl()
        {
            // Must run first, because SPath and the other named elements exist only after the XAML
            // is loaded.
            InitializeComponent();

            // Validation.Error is raised only for bindings on SPath that set
            // NotifyOnValidationError. Each time an error is added or removed, IsValidate is
            // overwritten with whether SPath currently has an error.
            Validation.AddErrorHandler(SPath, delegate
            {
                SetCurrentValue(IsValidateProperty, !Validation.GetHasError(SPath));
            });
        }

        private void ShedulerControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // InputHitTest returns null when no hit-testable element lies under the pointer, so
            // clicks on empty areas leave focus alone.
            var res = InputHitTest(e.GetPosition(this));
            if (res != null)
            {
                // Keyboard.FocusedElement is global, so any focused TextBox loses focus, not only
                // one inside this control. Losing focus is when a TextBox.Text binding with the
                // default LostFocus trigger pushes its value to the source.
                if (Keyboard.FocusedElement is TextBox)
                {
                    Keyboard.ClearFocus();
                }
            }
        }

        //разрешенные символы в названии задачи
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var txt = (TextBox)sender;

            // The caret index is saved before the text is rewritten and put back afterwards,
            // instead of leaving it wherever assigning Text places it.
            int caret = txt.SelectionStart;
            // Keeps letters of any script, the digits 0-9, space, comma, period, '=', '_', '+' and
            // '-'; the trailing '-' is literal. Example: "Backup #1/daily" becomes "Backup
            // 1daily".
            string newtxt = Regex.Replace(txt.Text, @"[^\p{L}0-9 ,.=_+-]", "");
            if (!String.Equals(txt.Text, newtxt))
            {
                // Assigning Text raises TextChanged again. On that second pass nothing is left to
                // strip, the strings are equal, and the recursion stops.
                txt.Text = newtxt;
                txt.SelectionStart = caret;
            }
        }



        /// <summary>
        /// Изменение значения дней в месяце для выполнения задачи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DaysSelect_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Recomputes from the whole collection, whichever item or property changed. A null
            // collection counts as nothing selected, and the save rules are then re-evaluated.
            SetCurrentValue(IsDaysSelectAnyProperty, DaysSelect != null && DaysSelect.Any(s => s.IsSelect));
            CheckIsSavePossibly();
        }



        /// <summary>
        /// Изменение значения месяцов для выполнения задачи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MonthSelect_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Same recompute for the months: any selected month makes IsMonthSelectAny true.
            SetCurrentValue(IsMonthSelectAnyProperty, MonthSelect != null && MonthSelect.Any(s => s.IsSelect));
            CheckIsSavePossibly();
        }


        /// <summary>
        /// Изменения значения дней месяца для выполнения задачи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DaysNumSelect_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Same recompute for the day numbers used by the Days sub-type.
            SetCurrentValue(IsDaysNumSelectAnyProperty, DaysNumSelect != null && DaysNumSelect.Any(s => s.IsSelect));
            CheckIsSavePossibly();
        }



        /// <summary>
        /// Изменение значений дней недели для выполнения задачи
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DaysOnWeekSelect_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Same recompute for the weekday-position list used by the On sub-type.
            SetCurrentValue(IsDaysOnWeekSelectAnyProperty, DaysOnWeekSelect != null && DaysOnWeekSelect.Any(s => s.IsSelect));
            CheckIsSavePossibly();
        }


        /// <summary>
        /// Проверка введены ли корректно данные для сохранения
        /// </summary>
        private void CheckIsSavePossibly()
        {
            // Starts as valid and only ever switches to invalid, so any trigger type without a
            // case, such as OneTime, is valid unless a rename is in progress.
            bool validate = true;


            // A pending rename blocks saving no matter how the schedule is filled in.
            if (IsEditName)
                validate = false;
            else
            {
                //проверка срабатывания задачи
                switch (TypeScheduler)
                {
                    //при Daily не указано повторение
                    case TypeScheduler.Daily:
                        {
                            // Daily needs a repeat interval of at least 1; 0 or a negative value
                            // fails.
                            if (CountRecur < 1) validate = false;
                        } break;

                    //при Wokly не указано повторение неделей, не указаны дни недели
                    case TypeScheduler.Weekly:
                        {
                            // Weekly also needs at least one DaysSelect item selected, which is
                            // checked only once CountRecur passes.
                            if (CountRecur < 1) validate = false;
                            else if (!IsDaysSelectAny) validate = false;
                        } break;

                    //при Monthly не указаны месяца, тип времени обработки
                    case TypeScheduler.Monthly:
                        {
                            // Monthly fails at once when no month is selected. Only after that
                            // does the sub-type decide what else is required.
                            if (!IsMonthSelectAny) validate = false;
                            else
                                switch (TypeMonthScheduler)
                                {
                                    //при Days не указаны  дни
                                    case TypeMonthScheduler.Days:
                                        {
                                            // The Days sub-type needs at least one day number
                                            // selected.
                                            if (!IsDaysNumSelectAny) validate = false;
                                        } break;

                                    //при On не указаны дни недели и их порядок, дни недели
                                    case TypeMonthScheduler.On:
                                        {
                                            // The On sub-type needs both a weekday-position item
                                            // and a DaysSelect item selected. Example: March is
                                            // chosen and one DaysOnWeekSelect item is selected,
                                            // but no DaysSelect item is: the second test fails and
                                            // IsValidate becomes false.
                                            if (!IsDaysOnWeekSelectAny) validate = false;
                                            else if (!IsDaysSelectAny) validate = false;
                                        } break;
                                }
                        } break;
                }
            }

            // SetCurrentValue changes the value without replacing a binding the host may have
            // placed on IsValidate.
            SetCurrentValue(IsValidateProperty, validate);
        }



        #region Command

        /// <summary>
        /// Команда редактирования имени задачи
        /// </summary>
        public ICommand EditNameTaskCommand
        {
            // Each read of the property builds a new BaseCommand. The second delegate returns true
            // only while no rename is in progress.
            get
            {
                return new BaseCommand(() =>
                {
                    SetCurrentValue(IsEditNameProperty, true);
                    // The snapshot is taken as editing begins, so CancelEditNameCommand can roll
                    // back whatever is typed afterwards.
                    _oldTaskName = TaskName;

                    // Because IsEditName is now true, this re-check forces IsValidate to false
                    // until the rename ends.
                    CheckIsSavePossibly();
                },
                () =>
                {
                    return !IsEditName;
                });
            }
        }


        /// <summary>
        /// Команда подверждения редактирования имени задачи
        /// </summary>
        public ICommand ApplyEditNameCommand
        {
            get
            {
                // Keeps TaskName exactly as typed, without trimming, ends the edit, and
                // re-validates so that IsValidate can become true again.
                return new BaseCommand(() =>
                {
                    SetCurrentValue(IsEditNameProperty, false);

                    CheckIsSavePossibly();
                },
                () =>
                {
                    // These checks return false for a blank name and for a name that matches an
                    // existing one once spaces are removed. Example: with "Daily Backup" already
                    // existing, typing "DailyBackup" is refused, while "dailybackup" passes
                    // because the comparison is case-sensitive.
                    if (!IsEditName) return false;
                    if (String.IsNullOrWhiteSpace(TaskName)) return false;
                    if (TaskNamesExisting != null && TaskNamesExisting.Select(s => s.Replace(" ", "")).Any(t => t == TaskName.Replace(" ", "")))
                        return false;

                    return true;
                });
            }
        }


        /// <summary>
        /// Команда отмены редактирования имени задачи
        /// </summary>
        public ICommand CancelEditNameCommand
        {
            get
            {
                return new BaseCommand(() =>
                {
                    // Restores the snapshot taken by EditNameTaskCommand before leaving edit mode.
                    // The second delegate keeps this command available only while a rename is in
                    // progress.
                    SetCurrentValue(TaskNameProperty, _oldTaskName);
                    SetCurrentValue(IsEditNameProperty, false);

                    CheckIsSavePossibly();
                },
                () =>
                {
                    return IsEditName;
                });
            }
        }

        /// <summary>
        /// Команда для выбора пути к папке
        /// </summary>
        public ICommand SelectBackupFilePathCommand
        {
            get
            {
                // The command parameter is used as the dialog's owner window; a parameter that is
                // not a Window gives null.
                return new BaseCommand(obj =>
                {
                    var path = PathBackup;

                    bool ok = false;
                    // The folder picker from the Windows API Code Pack is used when the platform
                    // supports it. Otherwise the WinForms FolderBrowserDialog is used.
                    if (CommonFileDialog.IsPlatformSupported)
                    {
                        var dialog = new CommonOpenFileDialog()
                        {
                            IsFolderPicker = true
                        };

                        // A blank current path leaves the dialog's starting folder at the dialog's
                        // own default.
                        if (!String.IsNullOrWhiteSpace(path))
                        {
                            dialog.InitialDirectory = path;
                            dialog.DefaultDirectory = path;
                        }

                        if (dialog.ShowDialog(obj as Window) == CommonFileDialogResult.Ok)
                        {
                            path = dialog.FileName;
                            ok = true;
                        }
                        else
                            path = string.Empty;
                    }
                    else
                    {
                        // The fallback dialog starts at the current path and is shown without an
                        // owner window.
                        var folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
                        folderBrowserDialog1.SelectedPath = path;
                        if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            path = folderBrowserDialog1.SelectedPath;
                            ok = true;
                        }
                        else
                            path = string.Empty;
                    }


                    // Only a confirmed choice is written, so cancelling either dialog leaves
                    // PathBackup unchanged. The empty path assigned on cancel is never stored.
                    if (ok)
                        SetCurrentValue(PathBackupProperty, path);
                });
            }
        }

        #endregion



        #region Изменение фокуса по пробелу

        /// <summary>
        /// Makes Space activate a focused hyperlink the way a click does: the command runs with the
        /// same parameter, but only if CanExecute allows it.
        /// </summary>
        private void Hyperlink_KeyDown(object sender, KeyEventArgs e)
        {
            Hyperlink h = sender as Hyperlink;
            if (h != null)
            {
                if (e.Key == Key.Space && h.Command.CanExecute(h.CommandParameter))
                    h.Command.Execute(h.CommandParameter);
            }
        }

        /// <summary>
        /// Space toggles the CheckComboBox drop-down.
        /// </summary>
        private void CheckComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            var fuck = sender as CheckComboBox;

            if (fuck != null)
            {
                if (e.Key == Key.Space)
                {
                    fuck.IsDropDownOpen = !fuck.IsDropDownOpen;

                    // When the drop-down closes, keyboard focus is put back on the combo box so
                    // that Space can open it again.
                    if (!fuck.IsDropDownOpen)
                    {
                        Keyboard.Focus(fuck);
                    }

                    // The event is left unhandled, so other handlers further along the route still
                    // receive the Space key.
                    e.Handled = false;
                }
            }
        }

        #endregion
        #endregion
    }
}
