/*
 * Loads missing assemblies from the executable's manifest resources and, at startup, opens the
 * settings window only after confirmation with Shift held. The resolver is attached in the
 * constructor, ahead of Application_Startup. Startup creates RegSettingsView, builds RegSettingsVM
 * only on OK plus Shift, and shows the window only when the view model reports success; every
 * other path ends in Shutdown.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using BrineLia.SyraRia;
using WPFControls;


namespace RSUtility
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public static string RootRegistry
        {
            get
            {
                return @"SOFTWARE\IxteTo\";
            }
        }
        /// <summary>
        /// Field initializers run before the constructor body, so this list exists when the
        /// resolver is attached.
        /// </summary>
        public string[] EmbdedDll = Assembly.GetExecutingAssembly().GetManifestResourceNames();

        public App()
        {
            AppDomain.CurrentDomain.AssemblyResolve +=
                    (sender, args) =>
                    {
                        // Any exception becomes null, leaving the runtime's normal load failure;
                        // for example, a name with no comma makes IndexOf give -1 and Substring
                        // throw.
                        try
                        {
                            // Takes the simple assembly name from args and adds the .dll extension
                            var finalname = args.Name.Substring(0, args.Name.IndexOf(',')) + ".dll";

                            if (EmbdedDll.Any(n => n.EndsWith(finalname)))
                            {
                                using (var s = typeof(App).Assembly.GetManifestResourceStream(EmbdedDll.FirstOrDefault(n => n.EndsWith(finalname))))
                                {
                                    byte[] assemblyData = new byte[s.Length];
                                    s.Read(assemblyData, 0, assemblyData.Length);
                                    return Assembly.Load(assemblyData);
                                }
                            }
                            return null;
                        }
                        catch (Exception)
                        {
                            return null;

                        }
                    };


        }
        public bool IsShiftDown
        {
            // Read when called, so it reflects the keys held as the confirmation box returns.
            get { return System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift); }
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Assigned as MainWindow now, but shown only on the success path.
            MainWindow = new View.RegSettingsView();
            bool CloseApp = true;
            var r = CustomMessageBox.Show(new CustomMessageBoxParameters()
            {
                MessageBoxText = RSUtility.Properties.Resources.StartMsg,
                Caption = "RSUtility",
                Buttons = CustomMessageBoxButtons.OKCancel,
                Icon = CustomMessageBoxImage.Information,
                DefaultResult = CustomMessageBoxResult.Cancel,
                ShowInTaskbar = true,
            });
            // OK alone, or Cancel with Shift, falls through to Shutdown.
            if (r == CustomMessageBoxResult.OK && IsShiftDown)
            {
                bool IsOk = true;
                // IsOk reports whether any installed product was found.
                var vm = new ViewModel.RegSettingsVM(out IsOk);
                if (!IsOk)//не найдено установленных продуктов
                {
                    CustomMessageBox.Show(new CustomMessageBoxParameters()
                        {
                            MessageBoxText = string.Format("Не обнаружено ниодного установленного продукта BraraVex по пути реестра \"{0}\"", RootRegistry),
                        Caption = "RSUtility",
                        Buttons = CustomMessageBoxButtons.OK,
                        Icon = CustomMessageBoxImage.Information,
                        DefaultResult = CustomMessageBoxResult.OK,
                        ShowInTaskbar = true,
                    });
                }
                else
                {
                    // The only path that keeps the application running.
                    CloseApp = false;
                    MainWindow.DataContext = vm;
                    MainWindow.Show();
                }
            }
            if (CloseApp)
                Shutdown();
        }
    }
}
