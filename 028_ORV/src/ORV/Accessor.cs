/*
 * Turns the command-line arguments into a single main window. With no arguments it asks for a file
 * through an open dialog; otherwise it reads a file name, a window mode and an optional settings
 * file name from the arguments. The constructor parses the arguments first, then loads the file
 * into a view model and picks the window class by mode, and Valid tells the caller whether a
 * window was built.
 */
using System;
using ORV;

namespace ORV
{
	public class Accessor
	{
		public enum FileType
		{
			unknown,
			ors,
			csv
		}
		private enum context {ORSFileName, Mode, Settings};

		private MainWindowMode _winMode;
		private string _fileName;
		private string _settingsFileName;
		private System.Windows.Window window;

		private Accessor()
		{
		}

		public Accessor(string[] args)
		{
			this.ProcessParams(args);

			if(_fileName != null)
			{
				var dContext = ORVViewModel.FromFile(_fileName, _winMode, _settingsFileName);
				// A failed load, or one without data, leaves window null, so Valid reports false.
				if (dContext == null)
					return;

				if (dContext.Data == null)
					return;

				switch (_winMode)
				{
					case MainWindowMode.All:
						window = new ORVWindow(dContext);
						break;
					case MainWindowMode.Chart2D:
						window = new Chart2DWindow(dContext);
						break;
					case MainWindowMode.Chart3D:
						window = new ORV.Controls.Chart3D_LightningChart.Chart3DLightningChartWindow(dContext);
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		private void ProcessParams(string[] args)
		{
			if (args.Length == 0)
			{
				var Dlg = new Microsoft.Win32.OpenFileDialog
				{
					Filter = "Optimization Result Files (*.ors)|*.ors|All files (*.*)|*.*",
					FilterIndex = 0
				};
				if (Dlg.ShowDialog() == true)
					_fileName = Dlg.FileName;

				return;
			}

			// Bare arguments before any switch are joined, each followed by a space, so "my" and
			// "file.ors" give "my file.ors ".
			_fileName = "";

			var mode = context.ORSFileName;
			foreach (var arg in args)
			{
				if (arg[0] != '/')
				{
					switch (mode)
					{
						case context.ORSFileName:
							_fileName += arg + ' ';
							break;

						case context.Settings:
							if (_settingsFileName == null)
								_settingsFileName = "";
							_settingsFileName += arg + ' ';
							break;
					}
					continue;
				}
				// After any switch, bare arguments are dropped unless that switch was /settings,
				// and unknown switches are ignored.
				mode = context.Mode;
				switch (arg)
				{
					case "/a":
					case "/A":
						_winMode = MainWindowMode.All;
						break;
					case "/2":
					case "/2d":
					case "/2D":
						_winMode = MainWindowMode.Chart2D;
						break;
					case "/3":
					case "/3d":
					case "/3D":
						_winMode = MainWindowMode.Chart3D;
						break;
					case "/settings":
						mode = context.Settings;
						break;
					default:
						break;
				}
			}
		}

		public bool Valid => window != null;

		public System.Windows.Window MainWindow => window;
	}
}
