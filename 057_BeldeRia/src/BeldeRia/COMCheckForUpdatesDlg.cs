/*
 * Checks whether a newer product build is published and either opens an update dialog or shows an
 * "already current" message. A COM caller first passes an update manager through SetObjects, then
 * calls ShowModalDialog. The version check reads the manager's actual and last version strings for
 * the process bitness and compares each with the installed product version. DisposeObjects
 * releases the manager afterwards. Show, Close and GetObjects are not supported.
 */
using BugSlayerClientNET;
using BeldeRia.WELVIVIK.View;
using BrineLia;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using torlelio.interop;
using ProductPathInfo;
using WPFControls;

namespace BeldeRia
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComVisible(true)]
	[Guid("eea34d03-9b4a-425d-98ca-85b8eb2968ed")]
	[ProgId("BeldeRia.WELVIVIK.COMCheckForUpdatesDlg")]
	public class COMCheckForUpdatesDlg : IModalWpfDialog
	{
		/// <summary>
		/// Set by SetObjects index 0 and released by DisposeObjects. While it is null,
		/// CheckNewVersion reports no update, so the dialog shows the "actual version" message.
		/// </summary>
		private IAUManager _auManager = null;

		public COMCheckForUpdatesDlg()
		{
		}

		/// <summary>
		/// Only index 0 is handled, and it must hold an IAUManager. Any other index is silently
		/// ignored.
		/// </summary>
		public void SetObjects(uint idx, object ppUnk)
		{
			switch (idx)
			{
				case 0:
					_auManager = (IAUManager)ppUnk;
					break;
			}
		}

		public void GetObjects(uint idx, out object ppUnk)
		{
			throw new NotSupportedException();
		}

		public void Show(int parent)
		{
			Show((long)parent);
		}

		public void Show(long parent)
		{
			throw new NotSupportedException();
		}

		public long ShowModalDialog(int parent)
		{
			return ShowModalDialog((long)parent);
		}

		/// <summary>
		/// Always returns 1, whether the update dialog or the message box was shown.
		/// </summary>
		public long ShowModalDialog(long parent)
		{
			BSClient.Activate();

			string newVersion = "";
			string newVersionUrl = "";
			string whatsNewUrl = "";
			bool newVersionExists = CheckNewVersion(out newVersion, out newVersionUrl, out whatsNewUrl);

			if (newVersionExists)
			{
				var dlg = new BeldeRia.WELVIVIK.View.CheckForUpdatesView(parent, newVersion, newVersionUrl, whatsNewUrl);
				dlg.ShowDialog();
			}
			else
			{
				WPFControls.CustomMessageBox.Show(Properties.WELVIVIKResource.MsgActualVersion,
					ProductPathInfo.ProductPathInfo.ProductName, CustomMessageBoxButtons.OK,
					CustomMessageBoxImage.Information, CustomMessageBoxResult.OK, parent, 500, 400);
			}

			return 1;
		}

		public void Close(int result)
		{
			throw new NotSupportedException();
		}

		private bool CheckNewVersion(out string newVersion, out string newVersionUrl, out string whatsNewUrl)
		{
			return CheckNewVersion(ProductPathInfo.ProductPathInfo.ProductVersion, out newVersion, out newVersionUrl, out whatsNewUrl);
		}

		/// <summary>The check against a given installed version (the product's own, above).</summary>
		internal bool CheckNewVersion(string installedVersion, out string newVersion, out string newVersionUrl, out string whatsNewUrl)
		{
			bool exits = false;
			newVersion = "";
			newVersionUrl = "";
			whatsNewUrl = "";
			// Without a manager every out value stays empty and false is returned.
			if (_auManager != null)
			{
				SAUVersion ver = _auManager.Version;

				// Each dot-separated part must be an integer, or int.Parse throws.
				string[] parts = installedVersion.Split('.');
				int[] verNums = parts.Select(s => int.Parse(s)).ToArray();

				// The 64-bit or 32-bit strings are chosen by the bitness of the running process,
				// not the OS.
				string tecVersion = Environment.Is64BitProcess ? ver.Actual64Version : ver.Actual32Version;
				string lastVersion = Environment.Is64BitProcess ? ver.Last64Version : ver.Last32Version;

				bool actualVerExists = false;
				bool lastVerExists = false;

				if (!string.IsNullOrWhiteSpace(tecVersion))
				{
					string[] curParts = tecVersion.Split('.');
					int[] curVerNums = curParts.Select(s => int.Parse(s)).ToArray();

					int curPartsLen = Math.Min(3, Math.Min(verNums.Length, curVerNums.Length));
					for (int i = 0; i < curPartsLen; i++)
					{
						if (curVerNums[i] > verNums[i])
						{
							actualVerExists = true;
							break;
						}
						if (curVerNums[i] < verNums[i])
							break;
					}
				}

				if (!string.IsNullOrWhiteSpace(lastVersion))
				{
					string[] curParts = lastVersion.Split('.');
					int[] curVerNums = curParts.Select(s => int.Parse(s)).ToArray();

					int curPartsLen = Math.Min(3, Math.Min(verNums.Length, curVerNums.Length));
					for (int i = 0; i < curPartsLen; i++)
					{
						if (curVerNums[i] > verNums[i])
						{
							lastVerExists = true;
							break;
						}
						if (curVerNums[i] < verNums[i])
							break;
					}
				}

				// When both are newer, the last version wins over the actual one. Both cases
				// return the same download and what's-new URLs.
				if (lastVerExists)
				{
					newVersion = lastVersion;
					newVersionUrl = ver.DownloadUrl;
					whatsNewUrl = ver.WhatsNewUrl;

					exits = true;
				}
				else if (actualVerExists)
				{
					newVersion = tecVersion;
					newVersionUrl = ver.DownloadUrl;
					whatsNewUrl = ver.WhatsNewUrl;

					exits = true;
				}
			}
			return exits;
		}

		/// <summary>
		/// Can be called again, since the field is nulled after its release.
		/// </summary>
		public void DisposeObjects()
		{
			COMUtils.ReleaseComRef(_auManager);
			_auManager = null;
		}
	}
}
