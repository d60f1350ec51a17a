/*
 * Shows the table of contents of the PowerLanguage.chm file that sits next to the executable and,
 * when an entry is picked, has the browser in a separate HelpWindow open that entry's page. The
 * file is loaded on the first Shown event, and that also fills the toc list. BrowseType searches
 * toc for entries whose Local name ends with a matching type name and moves the tree's selection
 * to the best match. The browser and the HelpWindow are set from outside through write-only
 * properties, and Navigate and BrowseType need both of them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using HtmlHelp;
using HtmlHelp.ChmDecoding;
using HtmlHelp.UIComponents;
using AxSHDocVw;
using System.ComponentModel;
using System.Collections.Generic;
using ProductPathInfo;

namespace PowerLanguage.Editor.windows.help
{
	internal class HelpContentsWindow : ResourceHolder, IHelpViewer
	{
		private readonly InfoTypeCategoryFilter _filter = new InfoTypeCategoryFilter();
		/// <summary>
		/// Stays an empty list until LoadChm runs, so a BrowseType call before the window is first
		/// shown finds nothing.
		/// </summary>
		private ArrayList toc = new ArrayList();
		private AxSHDocVw.AxWebBrowser axWebBrowser1;
		private readonly HostContext context;
		private HelpWindow helpWindow;
		internal static readonly string chmPath = Application.StartupPath + "\\PowerLanguage.chm";
		private bool m_chm_loaded;

		private readonly HtmlHelpSystem _reader;
		private CHMFile chmFile;
		private System.ComponentModel.IContainer components;
		private TocTree tocTree1;

		public HelpContentsWindow(MainForm _mainForm) : base(_mainForm)
		{
			context = _mainForm;
			_reader = new HtmlHelpSystem();
			// This is a static setting, so it applies to every HtmlHelpSystem in the process. It
			// prefixes item URLs so that the web browser control can open pages inside the .chm.
			HtmlHelpSystem.UrlPrefix = "mk:@MSITStore:";

			InitializeComponent();
		}

		public AxWebBrowser AxWebBrowser1
		{
			set { axWebBrowser1 = value; }
		}

		public HelpWindow HelpWindow
		{
			set { helpWindow = value; }
		}

		private void tocTree1_TocSelected(object sender, TocEventArgs e)
		{
			// Entries with an empty Local have no page of their own, so selecting them does
			// nothing.
			if (e.Item.Local.Length > 0)
			{
				Navigate(e.Item.Url);
			}
		}

		private void Navigate(string url)
		{
			object Null = 0;
			object emptyStr = string.Empty;
			object emptyStr1 = string.Empty;
			object emptyStr2 = string.Empty;
			object URLObj = url;
			// The help window is brought forward before navigating. Both helpWindow and
			// axWebBrowser1 must already be assigned.
			helpWindow.Activate();

			axWebBrowser1.Navigate2(ref URLObj, ref Null, ref emptyStr, ref emptyStr1, ref emptyStr2);

		}


		internal void BrowseType(string _ft)
		{
			ArrayList _list = GetHtmlsList(_ft);
			if (_list == null || _list.Count == 0)
			{
				ProductPathInfo.ProductPathInfo.MessageBox("Инфо не найдено", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			TocEntry _hc = (TocEntry)_list[0];
			// Only the first match is used when several entries share the deepest level.
			tocTree1.Synchronize(_hc.Item.Url);
			helpWindow.Activate();
		}

		/// <summary>
		/// Checks the text after the first '~' in s. For s "x~Bar.Baz$" and findWhat "Bar.Baz", the
		/// tail "Bar.Baz$" starts with findWhat and is followed by '$', so the result is true. If
		/// the tail holds another '~', as in "a~b~c", the result is false.
		/// </summary>
		private bool FindSemiPredicate(string s, string findWhat)
		{
			int _ind = s.IndexOf('~');
			if (_ind == -1)
				return false;

			string _rs = s.Substring(_ind + 1, s.Length - _ind - 1);
				// взять конец строки
			if (_rs.IndexOf('~') != -1)
				// ~ - признак того, что это - начало
				// разбитого на части тэга
				// нам такие записи НЕ нужны!
				return false;

			return _rs.StartsWith(findWhat) && _rs.Length > findWhat.Length &&
				is_valid_last_char(_rs[findWhat.Length])
				;
		}

		/// <summary>
		/// The character right after the match must be '$', '.' or a digit, so "Bar" does not match
		/// a tail such as "BarX".
		/// </summary>
		private static bool is_valid_last_char(char ch)
		{
			switch (ch)
			{
				case '$':
				case '.':
					return true;
				default:
					{
						if (Char.IsDigit(ch))
							return true;
						return false;
					}
			}
		}

		private ArrayList GetHtmlsList(string _ft)
		{
			ArrayList _list = new ArrayList();
			GetTOCItemByFullType(toc, _ft, ref _list);
			return _list;
		}

		private int DotsCount(string _s)
		{
			int _dc = 0;
			foreach (char ch in _s)
				if (ch == '.')
					_dc++;
			return _dc;
		}

		/// <summary>
		/// Walks the tree depth-first and keeps in res only the matches with the most dots that
		/// still don't exceed the dot count of _ft. For _ft "A.B" (1 dot), "p~A.B.htm" has 2 dots,
		/// giving depth 1, and is added. "p~A.B.C.htm" has depth 2 &gt; 1, which ends the scan of
		/// the current list.
		/// </summary>
		private void GetTOCItemByFullType(ArrayList _toc, string _ft, ref ArrayList res)
		{
			// symbol~ft
			int _ftdots = DotsCount(_ft);
			foreach (TOCItem _item in _toc)
			{
				string _s = _item.Local;
				if (FindSemiPredicate(_s, _ft))
				{
					int _tocdots = DotsCount(_s) - 1;
					if (_ftdots < _tocdots)
						return;
					if (res.Count == 0)
					{
						res.Add(new TocEntry(_item, _tocdots));
					}
					else
					{
						TocEntry _res = (TocEntry)res[0];
						// A shallower match than the one already held ends the scan of this list
						// without recursing further.
						if (_res.Depth > _tocdots)
                            return;
						if (_res.Depth == _tocdots)
							res.Add(new TocEntry(_item, _tocdots));
						if (_res.Depth < _tocdots)
						{
							res.Clear();
							res.Add(new TocEntry(_item, _tocdots));
						}
					}
				}
				if (_item.Children.Count > 0)
				{
					GetTOCItemByFullType(_item.Children, _ft, ref res);
				}
			}
		}

		/// <summary>
		/// For lines ["[OPTIONS]","a","[INDEX]","b","[SITEMAP]","c"], the first step drops
		/// everything up to and including "[INDEX]" and the second drops "[SITEMAP]" onward, which
		/// leaves ["b"].
		/// </summary>
		private static void TrancateHpp(ref List<string> allHhp)
		{
			int res = allHhp.FindIndex(new Predicate<string>(str => str.Contains("[INDEX]")));
			if (res != -1)
				allHhp.RemoveRange(0, res + 1);

			res = allHhp.FindIndex(new Predicate<string>(str => str.Contains("[SITEMAP]")));
			if (res != -1)
				allHhp.RemoveRange(res, allHhp.Count - res);
		}

		private void HelpContentsWindow_VisibleChanged(object sender, EventArgs e)
		{
            context.SyncDockMenus(); // обновить меню

		}

		private void HelpContentsWindow_Shown(object sender, EventArgs e)
		{
			// The .chm is read lazily on the first showing; later Shown events reuse it.
			if (!m_chm_loaded)
			{
				LoadChm();
				m_chm_loaded = true;
			}


		}

		private void LoadChm()
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				tocTree1.ClearContents();
				_reader.OpenFile(chmPath);
				chmFile = _reader.FileList[0];
				// Replaces the search list that BrowseType and GetTOCItemByFullType use.
				toc = _reader.TableOfContents.TOC;

				tocTree1.Enabled = _reader.HasTableOfContents;
				// (use a filter to only show 'helpful' types)
				tocTree1.BuildTOC(_reader.TableOfContents, _filter);
				GC.Collect();
			}
			catch
			{
			}

			// Runs whether or not loading succeeded, so the wait cursor is always cleared.
			Cursor = Cursors.Arrow;
		}

		#region IHelpViewer Members

		/// <summary>
		/// Every IHelpViewer member throws; pages are only reached through the TOC tree and
		/// BrowseType.
		/// </summary>
		public void NavigateTo(string url)
		{
			throw new NotSupportedException();
		}

		public void ShowHelp(string namespaceFilter, HelpNavigator hlpNavigator, string keyword, string url)
		{
			throw new NotSupportedException();
		}

		public void ShowHelp(string namespaceFilter, HelpNavigator hlpNavigator, string keyword)
		{
			throw new NotSupportedException();
		}


		public void ShowHelpIndex(string url)
		{
			throw new NotSupportedException();
		}

		public void ShowPopup(Control parent, string text, Point location)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region Windows Forms Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tocTree1 = new HtmlHelp.UIComponents.TocTree();
			this.SuspendLayout();
			// 
			// tocTree1
			// 
			this.tocTree1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tocTree1.Location = new System.Drawing.Point(0, 0);
			this.tocTree1.Name = "tocTree1";
			this.tocTree1.Padding = new System.Windows.Forms.Padding(2);
			this.tocTree1.Size = new System.Drawing.Size(358, 439);
			this.tocTree1.TabIndex = 0;
			this.tocTree1.TocSelected += new HtmlHelp.UIComponents.TocSelectedEventHandler(this.tocTree1_TocSelected);
			// 
			// HelpContentsWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(358, 439);
			this.Controls.Add(this.tocTree1);
			this.Name = "HelpContentsWindow";
			this.TabText = "Help Contents";
			this.Text = "Help Contents";
			this.VisibleChanged += new System.EventHandler(this.HelpContentsWindow_VisibleChanged);
			this.Shown += new System.EventHandler(this.HelpContentsWindow_Shown);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Pairs a matched item with its depth (dot count minus one) so that matches can be
		/// compared.
		/// </summary>
		private sealed class TocEntry
		{
			public readonly TOCItem Item;
			public readonly int Depth;
			public TocEntry(TOCItem _toc, int _dots)
			{
				Item = _toc;
				Depth = _dots;
			}
		}
	}
}
