/*
 * A bindable row for one study holds its name, input text, on/off status, sub chart, base data and
 * error state. Each setter stores the value and raises change notification through Notify's
 * OnPropertyChanged, even when the value is unchanged. The constructor fills fields directly, with
 * no notification. ApplyData refreshes an existing row through the setters, so bound views update.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

using BrineLia;

namespace ResourcesManaged.ViewModel
{
	public class StudiesItem : Notify
	{
		private string _name;
		private string _inputStrings;
		/// <summary>
		/// Status is read by the list view model as on/off: its status commands filter on it and
		/// flip only items in the other state.
		/// </summary>
		private bool _status;
		private string _subChart;
		private string _baseData;

		/// <summary>
		/// When true, the list view model never sends the row to its format or status delegates,
		/// though the row can still be removed.
		/// </summary>
		private bool _isError;
		private string _error;

		/// <summary>
		/// Study name
		/// </summary>
		public string Name
		{
			[DebuggerStepThrough]
			get { return _name; }
			[DebuggerStepThrough]
			set
			{
				_name = value;
				OnPropertyChanged(() => Name);
			}
		}

		/// <summary>
		/// Input string
		/// </summary>
		public string InputStrings
		{
			[DebuggerStepThrough]
			get { return _inputStrings; }
			[DebuggerStepThrough]
			set
			{
				_inputStrings = value;
				OnPropertyChanged(() => InputStrings);
			}
		}

		/// <summary>
		/// Status
		/// </summary>
		public bool Status
		{
			[DebuggerStepThrough]
			get { return _status; }
			[DebuggerStepThrough]
			set
			{
				_status = value;
				OnPropertyChanged(() => Status);
			}
		}

		/// <summary>
		/// Sub chart name
		/// </summary>
		public string SubChart
		{
			[DebuggerStepThrough]
			get { return _subChart; }
			[DebuggerStepThrough]
			set
			{
				_subChart = value;
				OnPropertyChanged(() => SubChart);
			}
		}

		/// <summary>
		/// Base data name
		/// </summary>
		public string BaseData
		{
			[DebuggerStepThrough]
			get { return _baseData; }
			[DebuggerStepThrough]
			set
			{
				_baseData = value;
				OnPropertyChanged(() => BaseData);
			}
		}

		/// <summary>
		/// IsError
		/// </summary>
		public bool IsError
		{
			[DebuggerStepThrough]
			get { return _isError; }
			[DebuggerStepThrough]
			set
			{
				_isError = value;
				OnPropertyChanged(() => IsError);
			}
		}

		/// <summary>
		/// Error text
		/// </summary>
		public string Error
		{
			[DebuggerStepThrough]
			get { return _error; }
			[DebuggerStepThrough]
			set
			{
				_error = value;
				OnPropertyChanged(() => Error);
			}
		}

		/// <summary>
		/// Ctor
		/// </summary>
		[DebuggerStepThrough]
		public StudiesItem(string name, string inputStrings, bool status, string subChart, string baseData, bool isError, string error)
		{
			// Fields are written directly, so building a row raises no PropertyChanged events.
			_name = name;
			_inputStrings = inputStrings;
			_status = status;
			_subChart = subChart;
			_baseData = baseData;

			_isError = isError;
			_error = error;
		}

		[DebuggerStepThrough]
		public void ApplyData(
			string name,
			string inputStrings,
			bool status,
			string subChart,
			string baseData,
			bool isError,
			string error
		)
		{
			// Goes through the setters, so all seven properties raise PropertyChanged in this
			// order, whether or not a value changed.
			Name = name;
			InputStrings = inputStrings;
			Status = status;
			SubChart = subChart;
			BaseData = baseData;

			IsError = isError;
			Error = error;
		}

		[DebuggerStepThrough]
		public override string ToString()
		{
			// Only Name and Status appear, e.g. "Name: Alpha, Status: True".
			return string.Format("Name: {0}, Status: {1}", Name, Status);
		}
	}
}
