	/*
	 * Defines two editor commands (Save As and Save), a lookup that picks bitmaps by screen DPI,
	 * and a helper that mirrors the selected editor page into a status display. Both commands
	 * derive from Technique. The constructor registers the trigger states in which each command
	 * may run. ShouldBeEnabled recomputes Enabled and reports only whether it changed. Performed
	 * acts on the workspace's selected page, or does nothing when none is selected. Each
	 * ImageResources method reads the current DPI on every call and falls back to its 96 image for
	 * any unmatched value. Study subscribes to the Modified trigger when built and unsubscribes in
	 * Dispose, so every instance must be disposed.
	 */
	#region Using

	using System;
	using System.Drawing;
	using System.IO;
	using System.Reflection;
	using System.Security.AccessControl;
	using System.Security.Principal;
	using System.Threading;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using PowerLanguage.Common;
	using PowerLanguage.Editor.persist;

	#endregion
/// <summary>
/// Command that copies the selected study under a new name chosen in a dialog, adds the copy to the
/// workspace and tells the page about it.
/// </summary>
internal sealed class SaveAsTechnique : Technique
	{
		/// <summary>
		/// The owning form, read through its UI interface. Performed and ShouldBeEnabled both reach
		/// the workspace through it.
		/// </summary>
		private readonly UI _form;
		/// <summary>
		/// The base receives this command's identifier and the component that raised it. The form
		/// is taken from that component once, here, and cached.
		/// </summary>
		public SaveAsTechnique(Component source) : base(WorkAreaPageTechnique.SaveAsTechnique, source)
		{
			// Starts enabled before any page may exist. The first ShouldBeEnabled call sets
			// Enabled to match the workspace and reports the change.
			Enabled = true;
			_form = source.GetForm();
			
			// The command is allowed in the Lite and Editor trigger states only. Unlike
			// SaveTechnique, it is not registered for ProgramWindow.
			AddAllowedState(TechTriggers.Lite);
			AddAllowedState(TechTriggers.Editor);
		}
  		
		/// <summary>
		/// Does nothing when no page is selected or the dialog is not confirmed with OK. In that
		/// case no study is cloned and the page flag is left alone.
		/// </summary>
		public override void Performed()
		{
			IWorkAreaPage page = _form.Workspace.Selected;
			if (page != null)
			{
				// The dialog is seeded with the current study's ID. StudyName is read from the
				// dialog only after it closes with OK.
				SaveAsStudyDialog dlg = new SaveAsStudyDialog(_form, page.Study.ID);
				// The dialog is shown modally with the form as owner, so the rest of the method
				// runs only after the user closes it.
				if (DialogResult.OK == dlg.ShowDialog((Form)_form))
				{
					// This page flag is set before the clone is added and OnSavedAs runs. Any
					// modification handling during those calls therefore sees the flag already
					// set.
					page.IgnoreModidfied = true;
					// The clone keeps the original study's Type and takes the dialog's name. For
					// example, a study of some type named Alpha, saved as Beta, yields an ID of
					// Beta with that same type.
					IStudy tmp = (IStudy)page.Study.Clone(new StudyID(dlg.StudyName, page.Study.Type));
					// The copy is marked not compiled whatever the source's state. A freshly named
					// study therefore has no compiled status carried over from the original.
					tmp.Compiled =false;
					// The old name is read from page.Study before OnSavedAs is called, while the
					// page still refers to the source study. The helper then rewrites the name in
					// the comment text, so Alpha becomes Beta in the copy's text.
					tmp.Text = StudyTextHelper.ReplaceNameInComment(tmp.Text, page.Study.ID.Name, tmp.ID.Name);
					// The clone is added to the workspace before the page is notified. OnSavedAs
					// therefore receives a study the workspace already holds.
					_form.Workspace.Add(tmp);
					// Hands the new study to the page as the last step, after the clone's ID,
					// compiled flag and text are final.
					page.OnSavedAs(tmp);
				}
			}
		}
		
		
		
		/// <summary>
		/// Enabled requires at least one page and a selected page. The return value is true only
		/// when the state flips: false to true returns true, and a second call with the same
		/// workspace returns false.
		/// </summary>
		public override bool ShouldBeEnabled()
		{
			// The previous value is kept so the caller can tell a real change from a repeat call.
			bool old = Enabled;
			// Count is checked before Selected. An empty workspace disables the command even if
			// Selected were non-null.
			Enabled = _form.Workspace.Count > 0 && _form.Workspace.Selected != null;
			return Enabled != old;
		}
	}
/// <summary>
/// Command that saves the selected page. It is enabled only while that page's document carries
/// unsaved modifications.
/// </summary>
internal sealed class SaveTechnique : Technique
	{
		/// <summary>
		/// The workspace is read from the source's form once, in the constructor, and reused by
		/// every later call.
		/// </summary>
		private readonly Workspace _space;
		/// <summary>
		/// Unlike SaveAsTechnique, only the workspace is cached, not the form.
		/// </summary>
		public SaveTechnique(Component source) : base(WorkAreaPageTechnique.SaveTechnique, source)
		{
			// Starts disabled. It turns on only once ShouldBeEnabled sees a selected page whose
			// document is Modified.
			Enabled = false;
			_space = source.GetForm().Workspace;
			// The command may run in the Editor and ProgramWindow trigger states.
			AddAllowedState(TechTriggers.Editor);
			AddAllowedState(TechTriggers.ProgramWindow);
		}
  		
		/// <summary>
		/// Saves only the selected page. Params is cleared afterwards on every call, including when
		/// no page is selected and nothing is saved.
		/// </summary>
		public override void Performed()
		{
			IWorkAreaPage page = _space.Selected;
			if (page != null)
			{
				// How saving affects the document's Modified flag is left to the page. The next
				// ShouldBeEnabled call reads that flag again.
				page.Save();
			}
			// Clearing Params after the action means arguments given to one invocation do not
			// carry into the next.
			Params = null;
		}
		
		/// <summary>
		/// Enabled mirrors the selected page's Document.Modified, or is false with no selection.
		/// The method returns true only on a flip, for example when an edit turns Modified from
		/// false to true.
		/// </summary>
		public override bool ShouldBeEnabled()
		{
			bool old = Enabled;
			// Selected is read again inside the branch rather than kept in a local, so both reads
			// must refer to the same page.
			if (_space.Selected != null)
			{
				Enabled = _space.Selected.Editor.Document.Modified;
			}
			else
				Enabled = false;
			// Comparing against the saved value reports a change only, not the current state.
			return Enabled != old;
		}
	}
/// <summary>
/// Static lookup of bitmaps by DPI. Each method asks ImageSizeAdjuster for the current DPI on every
/// call, so a DPI change between calls yields images of different sizes.
/// </summary>
internal sealed class ImageResources
	{

		/// <summary>
		/// Returns the main splash image sized for the current DPI, picking one of nine fixed
		/// sizes.
		/// </summary>
		internal static System.Drawing.Bitmap SplashMain()
		{
			// The DPI value is cast to the DisplayDPI enum. A value that matches none of the nine
			// named members goes to the default branch instead of failing.
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.SplashMainAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.SplashMainAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.SplashMainAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.SplashMainAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.SplashMainAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.SplashMainAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.SplashMainAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.SplashMainAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.SplashMainAt336();
			// Any DPI outside the named set gets the 96 image rather than the nearest larger or
			// smaller size.
			default:
				return TechStatistics.SplashMainAt96();
			}
		}

		/// <summary>
		/// Same DPI selection as SplashMain, applied to the splash header image. Unmatched DPI
		/// values also fall back to the 96 version.
		/// </summary>
		internal static System.Drawing.Bitmap SplashHead()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.SplashHeadAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.SplashHeadAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.SplashHeadAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.SplashHeadAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.SplashHeadAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.SplashHeadAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.SplashHeadAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.SplashHeadAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.SplashHeadAt336();
			default:
				return TechStatistics.SplashHeadAt96();
			}
		}

		/// <summary>
		/// Returns the New image for the current DPI, with unmatched values mapped to the 96 image.
		/// </summary>
		internal static System.Drawing.Bitmap imgNew()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.NewAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.NewAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.NewAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.NewAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.NewAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.NewAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.NewAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.NewAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.NewAt336();
			default:
				return TechStatistics.NewAt96();
			}
		}

		/// <summary>
		/// Returns the Open image for the current DPI, with the same nine cases and the same 96
		/// fallback.
		/// </summary>
		internal static System.Drawing.Bitmap imgOpen()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.OpenAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.OpenAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.OpenAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.OpenAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.OpenAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.OpenAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.OpenAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.OpenAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.OpenAt336();
			default:
				return TechStatistics.OpenAt96();
			}
		}

		/// <summary>
		/// Returns the Trading image for the current DPI, defaulting to the 96 version.
		/// </summary>
		internal static System.Drawing.Bitmap imgTrading()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.TradingAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.TradingAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.TradingAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.TradingAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.TradingAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.TradingAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.TradingAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.TradingAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.TradingAt336();
			default:
				return TechStatistics.TradingAt96();
			}
		}

		/// <summary>
		/// Returns the Verify image for the current DPI, defaulting to the 96 version.
		/// </summary>
		internal static System.Drawing.Bitmap imgVerify()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.VerifyAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.VerifyAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.VerifyAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.VerifyAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.VerifyAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.VerifyAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.VerifyAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.VerifyAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.VerifyAt336();
			default:
				return TechStatistics.VerifyAt96();
			}
		}

		/// <summary>
		/// Returns the Compile image for the current DPI. Its default branch, like every other
		/// method here, uses the 96 size.
		/// </summary>
		internal static System.Drawing.Bitmap imgCompile()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.CompileAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.CompileAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.CompileAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.CompileAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.CompileAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.CompileAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.CompileAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.CompileAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.CompileAt336();
			default:
				return TechStatistics.CompileAt96();
			}
		}

		/// <summary>
		/// Returns the Run image for the current DPI, defaulting to the 96 version.
		/// </summary>
		internal static System.Drawing.Bitmap imgRun()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.RunAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.RunAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.RunAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.RunAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.RunAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.RunAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.RunAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.RunAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.RunAt336();
			default:
				return TechStatistics.RunAt96();
			}
		}

		/// <summary>
		/// Returns the Save image for the current DPI, defaulting to the 96 version.
		/// </summary>
		internal static System.Drawing.Bitmap imgSave()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.SaveAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.SaveAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.SaveAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.SaveAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.SaveAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.SaveAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.SaveAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.SaveAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.SaveAt336();
			default:
				return TechStatistics.SaveAt96();
			}
		}

		/// <summary>
		/// Returns the Art image for the current DPI, defaulting to the 96 version.
		/// </summary>
		internal static System.Drawing.Bitmap imgArt()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.ArtAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.ArtAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.ArtAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.ArtAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.ArtAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.ArtAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.ArtAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.ArtAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.ArtAt336();
			default:
				return TechStatistics.ArtAt96();
			}
		}

		/// <summary>
		/// Returns the Line image for the current DPI, defaulting to the 96 version.
		/// </summary>
		internal static System.Drawing.Bitmap imgLine()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.LineAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.LineAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.LineAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.LineAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.LineAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.LineAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.LineAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.LineAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.LineAt336();
			default:
				return TechStatistics.LineAt96();
			}
		}

		/// <summary>
		/// Returns the Text image for the current DPI, defaulting to the 96 version.
		/// </summary>
		internal static System.Drawing.Bitmap imgText()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.TextAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.TextAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.TextAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.TextAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.TextAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.TextAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.TextAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.TextAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.TextAt336();
			default:
				return TechStatistics.TextAt96();
			}
		}

		/// <summary>
		/// Returns the Elliptic image for the current DPI, defaulting to the 96 version.
		/// </summary>
		internal static System.Drawing.Bitmap imgElliptic()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.EllipticAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.EllipticAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.EllipticAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.EllipticAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.EllipticAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.EllipticAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.EllipticAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.EllipticAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.EllipticAt336();
			default:
				return TechStatistics.EllipticAt96();
			}
		}

		/// <summary>
		/// Returns the Buy image for the current DPI, defaulting to the 96 version.
		/// </summary>
		internal static System.Drawing.Bitmap imgBuy()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.BuyAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.BuyAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.BuyAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.BuyAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.BuyAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.BuyAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.BuyAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.BuyAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.BuyAt336();
			default:
				return TechStatistics.BuyAt96();
			}
		}

		/// <summary>
		/// Despite its method name, every branch returns a StrategyPerformance image. The default
		/// branch returns the 96 size.
		/// </summary>
		internal static System.Drawing.Bitmap imgConfig()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.StrategyPerformanceAt96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.StrategyPerformanceAt120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.StrategyPerformanceAt144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.StrategyPerformanceAt168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.StrategyPerformanceAt192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.StrategyPerformanceAt216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.StrategyPerformanceAt240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.StrategyPerformanceAt288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.StrategyPerformanceAt336();
			default:
				return TechStatistics.StrategyPerformanceAt96();
			}
		}

		/// <summary>
		/// Returns the numbered Button1 image for the current DPI. The methods for buttons 2
		/// through 14 below follow the same nine-case pattern, each with a 96 fallback.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton1()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button1At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button1At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button1At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button1At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button1At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button1At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button1At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button1At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button1At336();
			default:
				return TechStatistics.Button1At96();
			}
		}

		/// <summary>
		/// Button2 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton2()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button2At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button2At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button2At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button2At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button2At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button2At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button2At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button2At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button2At336();
			default:
				return TechStatistics.Button2At96();
			}
		}

		/// <summary>
		/// Button3 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton3()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button3At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button3At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button3At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button3At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button3At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button3At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button3At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button3At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button3At336();
			default:
				return TechStatistics.Button3At96();
			}
		}

		/// <summary>
		/// Button4 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton4()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button4At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button4At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button4At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button4At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button4At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button4At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button4At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button4At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button4At336();
			default:
				return TechStatistics.Button4At96();
			}
		}

		/// <summary>
		/// Button5 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton5()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button5At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button5At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button5At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button5At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button5At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button5At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button5At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button5At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button5At336();
			default:
				return TechStatistics.Button5At96();
			}
		}

		/// <summary>
		/// Button6 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton6()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button6At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button6At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button6At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button6At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button6At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button6At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button6At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button6At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button6At336();
			default:
				return TechStatistics.Button6At96();
			}
		}

		/// <summary>
		/// Button7 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton7()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button7At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button7At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button7At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button7At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button7At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button7At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button7At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button7At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button7At336();
			default:
				return TechStatistics.Button7At96();
			}
		}

		/// <summary>
		/// Button8 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton8()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button8At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button8At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button8At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button8At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button8At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button8At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button8At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button8At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button8At336();
			default:
				return TechStatistics.Button8At96();
			}
		}

		/// <summary>
		/// Button9 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton9()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button9At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button9At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button9At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button9At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button9At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button9At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button9At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button9At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button9At336();
			default:
				return TechStatistics.Button9At96();
			}
		}

		/// <summary>
		/// Button10 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton10()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button10At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button10At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button10At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button10At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button10At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button10At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button10At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button10At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button10At336();
			default:
				return TechStatistics.Button10At96();
			}
		}

		/// <summary>
		/// Button11 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton11()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button11At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button11At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button11At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button11At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button11At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button11At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button11At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button11At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button11At336();
			default:
				return TechStatistics.Button11At96();
			}
		}

		/// <summary>
		/// Button12 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton12()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button12At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button12At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button12At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button12At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button12At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button12At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button12At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button12At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button12At336();
			default:
				return TechStatistics.Button12At96();
			}
		}

		/// <summary>
		/// Button13 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton13()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button13At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button13At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button13At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button13At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button13At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button13At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button13At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button13At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button13At336();
			default:
				return TechStatistics.Button13At96();
			}
		}

		/// <summary>
		/// Button14 image by DPI, with the 96 image used for unmatched values.
		/// </summary>
		internal static System.Drawing.Bitmap imgButton14()
		{
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				return TechStatistics.Button14At96();
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				return TechStatistics.Button14At120();
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				return TechStatistics.Button14At144();
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				return TechStatistics.Button14At168();
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				return TechStatistics.Button14At192();
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				return TechStatistics.Button14At216();
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				return TechStatistics.Button14At240();
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				return TechStatistics.Button14At288();
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				return TechStatistics.Button14At336();
			default:
				return TechStatistics.Button14At96();
			}
		}

		/// <summary>
		/// Picks a Strategy image by DPI, the same way as the other methods, but does not return it
		/// directly. It first makes one colour transparent, so the switch assigns to a local and
		/// breaks instead of returning.
		/// </summary>
		internal static System.Drawing.Bitmap imgMarketAnalyzer()
		{
			// Every branch, including the default, assigns this local, so it is always set before
			// the transparency step below.
			System.Drawing.Bitmap bitmap;
			switch ((ImageSizeAdjuster.DisplayDPI)ImageSizeAdjuster.GetCurrentDpi())
			{
			case ImageSizeAdjuster.DisplayDPI.Dpi96:
				bitmap = TechStatistics.StrategyAt96();
				break;
			case ImageSizeAdjuster.DisplayDPI.Dpi120:
				bitmap = TechStatistics.StrategyAt120();
				break;
			case ImageSizeAdjuster.DisplayDPI.Dpi144:
				bitmap = TechStatistics.StrategyAt144();
				break;
			case ImageSizeAdjuster.DisplayDPI.Dpi168:
				bitmap = TechStatistics.StrategyAt168();
				break;
			case ImageSizeAdjuster.DisplayDPI.Dpi192:
				bitmap = TechStatistics.StrategyAt192();
				break;
			case ImageSizeAdjuster.DisplayDPI.Dpi216:
				bitmap = TechStatistics.StrategyAt216();
				break;
			case ImageSizeAdjuster.DisplayDPI.Dpi240:
				bitmap = TechStatistics.StrategyAt240();
				break;
			case ImageSizeAdjuster.DisplayDPI.Dpi288:
				bitmap = TechStatistics.StrategyAt288();
				break;
			case ImageSizeAdjuster.DisplayDPI.Dpi336:
				bitmap = TechStatistics.StrategyAt336();
				break;
			default:
				bitmap = TechStatistics.StrategyAt96();
				break;
			}
			// The colour at pixel (1, 1) is treated as the background, and every pixel of exactly
			// that colour becomes transparent on this bitmap. GetPixel throws
			// ArgumentOutOfRangeException for a bitmap smaller than 2 by 2 pixels.
			bitmap.MakeTransparent(bitmap.GetPixel(1, 1));
			return bitmap;
		}
	}
/// <summary>
/// Keeps a status display in step with the selected editor page. It updates on each Modified
/// trigger and unsubscribes on Dispose.
/// </summary>
internal sealed class Study : IDisposable
	{
		/// <summary>
		/// The same form object as _control, viewed as ISource. Caret position, saved state and
		/// compiled state are written through it.
		/// </summary>
		private readonly ISource _ISource;
		/// <summary>
		/// The same form object, viewed as UI, which is used to reach the workspace and its
		/// triggers.
		/// </summary>
		private readonly UI _control;

		#region Constructors
		/// <summary>
		/// The form must implement both ISource and UI. Either cast throws InvalidCastException
		/// otherwise, and in that case no handler has been subscribed yet.
		/// </summary>
		public Study(Form form)
		{
			_ISource = (ISource)form;
			_control = (UI)form;
			// Registers onModified for the Modified trigger. This subscription lasts until Dispose
			// removes it.
			_control.Workspace.Triggers.Start(TechTriggers.Modified, new TriggerHandler(onModified));
		}
		#endregion

		/// <summary>
		/// Pushes four values from the selected page, or calls Ready when no page is selected. The
		/// sender argument is not used.
		/// </summary>
		private void onModified(object sender)
		{
			if (_control.Workspace.Selected != null)
			{
				// The selected page is read once into a local, so all four values below come from
				// the same page.
				IWorkAreaPage wap = _control.Workspace.Selected;
				_ISource.SetLine(wap.Editor.Caret.DocumentPosition.Line + 1);
				_ISource.SetColumn(wap.Editor.Caret.DocumentPosition.Character + 1);
				// Saved is the inverse of Modified: a document with unsaved edits reports
				// SetSaved(false).
				_ISource.SetSaved(!wap.Editor.Document.Modified);
				// Reports the compiled flag of the page's study. After Save As, this is the
				// clone's flag, which SaveAsTechnique sets to false.
				_ISource.SetCompiled(wap.Study.Compiled);
			}
			else
				_ISource.Ready();
			
		}
		
		/// <summary>
		/// Removes the Modified handler added in the constructor. Without this call the trigger
		/// keeps calling into this object.
		/// </summary>
		public void Dispose()
		{
			// A new delegate is passed here, not the one registered earlier. .NET delegates built
			// on the same target and method compare equal, so the two match.
			_control.Workspace.Triggers.Kill(TechTriggers.Modified, new TriggerHandler(onModified));
		}
	}
