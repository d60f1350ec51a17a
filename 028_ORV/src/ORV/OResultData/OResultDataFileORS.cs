/*
 * Loads an optimization results file through a COM results manager and copies its contents into
 * the base-class arrays. These are function names, input and signal names, and two tables of input
 * and function values with one row per result. The constructor creates the manager, loads the file
 * and maps the completeness type. It then runs LoadFuncs, LoadInputs and LoadTable in that order,
 * because LoadTable sizes its tables from the name arrays the first two fill. The COM data source
 * is kept for SaveAsORS and released in Dispose.
 */
using System;
using System.Diagnostics;
using System.Linq;
using NetStgNetInterop;
using OptimizationResultsDataProvider.interop;
using ORV.Properties;

namespace ORV.OResultData
{
	internal sealed class OResultDataFileORS: OResultDataBase
	{
		public override bool IsMCReport => false;

		private COptimizationResultsManager _optimize_manager;
		private IOptimizationResultsDataSource _data_source;
		private string _fileName;

		/// <summary>
		/// Load failures are reported through isError and error rather than thrown. A failed
		/// manager creation returns early with the stack trace in the message, and any later
		/// failure gives the out-of-memory or broken-report message. CheckDataHasError runs only
		/// after a successful load.
		/// </summary>
		public OResultDataFileORS(string file_name, out bool isError, out string error)
		{
			isError = false;
			error = "";

			_fileName = file_name;

			try
			{
				_optimize_manager = new COptimizationResultsManager();
			}
			catch (Exception ex)
			{
				isError = true;
				error = $"{Resources.ErrorFindComObject}\r{ex.Message}\r{ex.StackTrace}";
				Trace.TraceError("OResultDataFileORS: {0} \r\n{1}", ex.Message, ex.StackTrace);
				return;
			}

			try
			{
				Trace.TraceInformation("OResultDataFileORS: Manager Load ORS");
				_data_source = (IOptimizationResultsDataSource) _optimize_manager.Load(file_name);
				Trace.TraceInformation("OResultDataFileORS: Manager Loaded");

				Trace.TraceInformation("OResultDataFileORS: Manager GetDataType");
				var data_type = _data_source.GetDataType();
				// An unknown completeness value throws here, and the generic catch below turns
				// that into the broken-report error.
				switch (data_type)
				{
					case OptimizationResultsDataProvider.interop.DataTypeComplete.GA_DATA:
						_complete_type = ResultCompleteType.GA;
						break;
					case OptimizationResultsDataProvider.interop.DataTypeComplete.FULL_DATA:
						_complete_type = ResultCompleteType.Full;
						break;
					case OptimizationResultsDataProvider.interop.DataTypeComplete.PARTIAL_DATA:
						_complete_type = ResultCompleteType.Partial;
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
				Trace.TraceInformation("OResultDataFileORS: Manager got a data type");

				Trace.TraceInformation("OResultDataFileORS: Load Funcs");
				LoadFuncs();
				Trace.TraceInformation("OResultDataFileORS: Funcs loaded");

				Trace.TraceInformation("OResultDataFileORS: Load Inputs");
				LoadInputs();
				Trace.TraceInformation("OResultDataFileORS: Inputs loaded");

				Trace.TraceInformation("OResultDataFileORS: Load Table");
				LoadTable();
				Trace.TraceInformation("OResultDataFileORS: Table loaded");
			}
			catch (OutOfMemoryException ex)
			{
				isError = true;
				error = Resources.OutOfMemoty;
				Trace.TraceError("OResultDataFileORS: {0} \r\n{1}", ex.Message, ex.StackTrace);
			}
			catch (Exception ex)
			{
				isError = true;
				error = Resources.BrokenReport;
				Trace.TraceError("OResultDataFileORS: {0} \r\n{1}", ex.Message, ex.StackTrace);
			}
			if (!isError)
			{
				if (CheckDataHasError())
				{
					isError = true;
					error = Resources.BrokenReport;
				}
			}
		}

		/// <summary>
		/// Names are made unique, ignoring case, by appending #n. For source names "Profit",
		/// "profit", "Profit" the array becomes "Profit", "profit#1", "Profit#2". Unfilled slots
		/// are null and never match during the search.
		/// </summary>
		private void LoadFuncs()
		{
			var funcs_count = _data_source.GetFunctionCount();
			_funcNames = new string[funcs_count];

			for (uint i = 0; i < funcs_count; i++)
			{
				var func_name = _data_source.GetFunctionName(i);
				var ns = func_name;
				var n = 0;
				while (_funcNames.FirstOrDefault(s => string.Equals(s, ns, StringComparison.InvariantCultureIgnoreCase)) != null)
					ns = func_name + "#" + (++n).ToString(System.Globalization.CultureInfo.InvariantCulture);
				_funcNames[i] = ns;
			}
		}

		/// <summary>
		/// Fills the three per-input name arrays by index and removes duplicate combined names with
		/// the same #n scheme as LoadFuncs. It then builds one uninitialised InputHelper for each
		/// distinct signal name, plus a newline-separated list of those names as the strategy text.
		/// </summary>
		private void LoadInputs()
		{
			uint inputs_count = _data_source.GetInputCount();
			_inputNames = new string[inputs_count];
			_signalNames = new string[inputs_count];
			_sigInpNames = new string[inputs_count];

			for (uint i = 0; i < inputs_count; ++i)
			{
				var input_name = _data_source.GetInputName(i);
				var signal_name = _data_source.GetSignalName(i);

				_inputNames[i] = input_name;
				_signalNames[i] = signal_name;

				string ns;
				var n = 0;
				var s_parm = OResultDataBase.makeSignalInputName(input_name, signal_name);
				ns = s_parm;
				while (_sigInpNames.FirstOrDefault(s => string.Equals(s, ns, StringComparison.InvariantCultureIgnoreCase)) != null)
					ns = s_parm + "#" + (++n).ToString(System.Globalization.CultureInfo.InvariantCulture);
				_sigInpNames[i] = ns;
			}

		    // With zero inputs, neither the helper array nor the strategy text is assigned here.
		    if (_signalNames?.Length > 0)
		    {
			    var strategy = new System.Text.StringBuilder();

			    // Distinct uses case-sensitive string equality, so names that differ only by case
			    // produce separate entries.
			    var distinctNames = _signalNames.Distinct().ToArray();
			    var tmp = new Helper.InputHelper[distinctNames.Length];
			    for (var k = 0; k < distinctNames.Length; k++)
			    {
				    strategy.AppendLine(distinctNames[k]);
				    tmp[k] = new Helper.InputHelper(false)
				    {
					    Name = distinctNames[k]
				    };
			    }

			    _inputsInfo = tmp;
			    _strategyInfo = strategy.ToString().Trim();
		    }
		}

		/// <summary>
		/// Column counts come from the name arrays, so this must run after LoadFuncs and
		/// LoadInputs. Row i of both tables holds the same result; for example, 100 results with 3
		/// inputs and 2 functions give tables of 100x3 and 100x2.
		/// </summary>
		private void LoadTable()
		{
			uint inputs_count = (uint)_inputNames.Length;
			uint funcs_count = (uint) _funcNames.Length;
			uint data_length = _data_source.GetDataLength();

			_inputs = new double[data_length, inputs_count];
			_values = new double[data_length, funcs_count];

			for (uint i = 0; i < data_length; i++)
			{
				fill_input_row(i, inputs_count);
				fill_value_row(i, funcs_count);
			}
		}

		private void fill_input_row(uint row, uint inputs_count)
		{
			for (uint j = 0; j < inputs_count; j++)
				_inputs[row, j] = _data_source.GetInput(row, j);
		}

		private void fill_value_row(uint row, uint funcs_count)
		{
			for (uint j = 0; j < funcs_count; j++)
				_values[row, j] = _data_source.GetValue(row, j);
		}

		public override string FileName => _fileName;

		/// <summary>
		/// Saving reuses the loaded COM data source through its saver interface, so it depends on a
		/// successful load.
		/// </summary>
		public sealed override void SaveAsORS(string file_name)
		{
			var saver = (IOptimizationResultsDataSaver) _data_source;
			saver.SaveAs(file_name);
		}

	
	    /// <summary>
	    /// Releases the data source before the manager that produced it.
	    /// </summary>
	    public override void Dispose()
		{
			Utils.ReleaseComRef(_data_source);
			Utils.ReleaseComRef(_optimize_manager);
		}
	}
}
