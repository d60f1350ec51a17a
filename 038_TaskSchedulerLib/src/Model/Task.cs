/*
 * Holds the settings of one scheduled task, namely the executable and arguments to run, the start
 * time and how the task recurs, and decides when two tasks count as the same schedule. Recurrence
 * details live in selection lists of days, months, day numbers and DaysOnWeekSelect entries, built
 * with the DaySelect, MonthSelect and DayNumSelect helpers. Which lists matter depends on
 * TypeScheduler and, for monthly tasks, on TypeMonthScheduler. Equals follows the same split: it
 * compares the shared fields first, then only the lists that the chosen recurrence type uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaskSchedulerLib.Interfaces;
using TaskSchedulerLib.EnumTypes;
using TaskSchedulerLib.Model;

namespace TaskSchedulerLib.Model
{
    /// <summary>
    /// The selection lists are plain IEnumerable properties and may be null; Equals treats a null
    /// list as equal only to another null list.
    /// </summary>
    public class Task : ITaskScheduler, IEquatable<ITaskScheduler>
    {
        #region Propriedades
        /// <summary>
        /// Tipo da recorrencia
        /// </summary>
        public TypeScheduler TypeScheduler { get; set; }

        /// <summary>
        /// Nome da tarefa
        /// </summary>
        public String Name { get; set; }

        /// <summary>
        /// hora que a tarefa será executada
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// sincroniza a hora de acordo com o fuso horário
        /// </summary>
        public bool IsSynchronizeTimeZone { get; set; }

        /// <summary>
        /// o número de dias entre execuções da tarefa.
        /// NOTA: Esta propriedade é utilizada somente para o TypeScheduler Daily e Whekly
        /// </summary>
        public short CountRecur { get; set; }

        /// <summary>
        /// Quando true o contador nao será utilizado caso nao nenhum dia da semana marcado
        /// </summary>
        public bool IsWeeklyNotCountRecur { get; set; }


        /// <summary>
        /// Dias
        /// </summary>
        public IEnumerable<IDaySelect> DaysSelect { get; set; }

        /// <summary>
        /// Mese
        /// </summary>
        public IEnumerable<IMonthSelect> MonthSelect { get; set; }

        /// <summary>
        /// Numero  dos dias
        /// </summary>
        public IEnumerable<IDayNumSelect> DaysNumSelect { get; set; }

        /// <summary>
        /// Dias da semana
        /// </summary>
        public IEnumerable<IDaysOnWeekSelect> DaysOnWeekSelect { get; set; }


        /// <summary>
        /// O tipo de programação mensal para esta tarefa 
        /// </summary>
        public TypeMonthScheduler TypeMonthScheduler { get; set; }

        /// <summary>
        /// Informa se a tarefa esta habilitada
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Executavel
        /// </summary>
        public string ExecutionPath { get; set; }
        

        /// <summary>
        /// Argumentos executaveis
        /// </summary>
        public string ExecutionArguments { get; set; }
        #endregion

        /// <summary>
        /// A new task starts enabled; every other property keeps its default, so the selection
        /// lists stay null until they are assigned.
        /// </summary>
        public Task()
        {
            this.IsEnabled = true;            
        }

        /// <summary>
        /// Compares settings, not identity, and never compares Name, so two tasks that differ only
        /// in name are equal. The checks run as an else-if chain, and the first difference sets the
        /// result to false.
        /// </summary>
        public Boolean Equals(ITaskScheduler other)
        {
            bool e = true;

            // Every schedule type first checks the enabled flag, start time, time-zone flag,
            // executable path and arguments, then the schedule type itself; the strings are
            // compared by value and case-sensitively.
            if (other.IsEnabled != this.IsEnabled)
                e = false;

            else if (other.StartTime != this.StartTime)
                e = false;

            else if (other.IsSynchronizeTimeZone != this.IsSynchronizeTimeZone)
                e = false;

            else if (other.ExecutionPath != this.ExecutionPath)
                e = false;

            else if (other.ExecutionArguments != this.ExecutionArguments)
                e = false;

            else if (other.TypeScheduler != this.TypeScheduler)
                e = false;

            else
                switch (this.TypeScheduler)
                {
                    // Apart from the shared fields, daily tasks differ only by CountRecur; their
                    // day and month lists are ignored.
                    case TypeScheduler.Daily:
                        if (other.CountRecur != this.CountRecur)
                            e = false;
                        break;
                    // When IsWeeklyNotCountRecur is true on both tasks, CountRecur is skipped, so
                    // weekly tasks with different counters can still be equal as long as their day
                    // lists match.
                    case TypeScheduler.Weekly:
                        if (other.IsWeeklyNotCountRecur != this.IsWeeklyNotCountRecur)
                            e = false;
                        else if (!this.IsWeeklyNotCountRecur && other.CountRecur != this.CountRecur)
                            e = false;

                        else if (this.DaysSelect != null || other.DaysSelect != null)
                        {
                            // List rule used throughout: both lists null is equal, while one null
                            // or a different count is unequal. Otherwise each entry of this list
                            // must have a matching entry in the other by Compare, and equal counts
                            // let the one-way check stand. Order does not matter: Monday selected
                            // plus Tuesday unselected equals the same two entries reversed, but
                            // not a list where Monday is unselected.
                            if (this.DaysSelect == null || other.DaysSelect == null || other.DaysSelect.Count() != this.DaysSelect.Count())
                                e = false;

                            else
                                for (int i = 0; i < this.DaysSelect.Count(); i++)
                                    if (!(other.DaysSelect.Any(d => d.Compare(this.DaysSelect.ElementAt(i)))))
                                    {
                                        e = false;
                                        break;
                                    }
                        }
                        break;
                    // Monthly tasks must share TypeMonthScheduler, and which lists are then
                    // compared depends on that mode.
                    case TypeScheduler.Monthly:
                        if (other.TypeMonthScheduler != this.TypeMonthScheduler)
                            e = false;
                        else
                            switch (this.TypeMonthScheduler)
                            {
                                // Days mode compares the month list and then the day-number list.
                                case TypeMonthScheduler.Days:
                                    if ((this.MonthSelect != null || other.MonthSelect != null))
                                    {
                                        if ((this.MonthSelect == null || other.MonthSelect == null) || other.MonthSelect.Count() != this.MonthSelect.Count())
                                            e = false;
                                        else
                                            for (int i = 0; i < this.MonthSelect.Count(); i++)//percorremos a tabela
                                                if (!(other.MonthSelect.Any(d => d.Compare(this.MonthSelect.ElementAt(i)))))
                                                {
                                                    e = false;
                                                    break;
                                                }
                                    }

                                    // Later list checks run only while e is still true, so a
                                    // mismatch in the month list skips the rest and decides the
                                    // result.
                                    if (e)
                                        if ((this.DaysNumSelect != null || other.DaysNumSelect != null))
                                        {
                                            if ((this.DaysNumSelect == null || other.DaysNumSelect == null) || other.DaysNumSelect.Count() != this.DaysNumSelect.Count())
                                                e = false;
                                            else
                                                for (int i = 0; i < this.DaysNumSelect.Count(); i++)//percorremos a tabela
                                                    if (!(other.DaysNumSelect.Any(d => d.Compare(this.DaysNumSelect.ElementAt(i)))))
                                                    {
                                                        e = false;
                                                        break;
                                                    }
                                        }
                                    break;

                                // On mode compares the month list, then DaysOnWeekSelect, then
                                // DaysSelect, each under the same list rule and each only if the
                                // earlier ones matched.
                                case TypeMonthScheduler.On:
                                    if ((this.MonthSelect != null || other.MonthSelect != null))
                                    {
                                        if ((this.MonthSelect == null || other.MonthSelect == null) || other.MonthSelect.Count() != this.MonthSelect.Count())
                                            e = false;
                                        else
                                            for (int i = 0; i < this.MonthSelect.Count(); i++)//percorremos a tabela
                                                if (!(other.MonthSelect.Any(d => d.Compare(this.MonthSelect.ElementAt(i)))))
                                                {
                                                    e = false;
                                                    break;
                                                }
                                    }

                                    if (e)
                                        if ((this.DaysOnWeekSelect != null || other.DaysOnWeekSelect != null))
                                        {
                                            if ((this.DaysOnWeekSelect == null || other.DaysOnWeekSelect == null) || other.DaysOnWeekSelect.Count() != this.DaysOnWeekSelect.Count())
                                                e = false;
                                            else
                                                for (int i = 0; i < this.DaysOnWeekSelect.Count(); i++)//percorremos a tabela
                                                    if (!(other.DaysOnWeekSelect.Any(d => d.Compare(this.DaysOnWeekSelect.ElementAt(i)))))
                                                    {
                                                        e = false;
                                                        break;
                                                    }
                                        }

                                    if (e)
                                        if ((this.DaysSelect != null || other.DaysSelect != null))
                                        {
                                            if ((this.DaysSelect == null || other.DaysSelect == null) || other.DaysSelect.Count() != this.DaysSelect.Count())
                                                e = false;
                                            else
                                                for (int i = 0; i < this.DaysSelect.Count(); i++)//percorremos a tabela
                                                    if (!(other.DaysSelect.Any(d => d.Compare(this.DaysSelect.ElementAt(i)))))
                                                    {
                                                        e = false;
                                                        break;
                                                    }
                                        }
                                    break;
                                // Any other monthly mode is equal once the shared fields and
                                // TypeMonthScheduler match.
                                default:
                                    break;
                            }

                        break;
                    
                }

            // For a TypeScheduler value that the outer switch does not handle, e is still true
            // here, so the shared fields alone decided equality.
            return e;
        }

    }
}
