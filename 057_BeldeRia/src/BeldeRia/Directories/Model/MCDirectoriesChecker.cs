/*
 * Checks that a set of directory locations exist, are writable and are valid, and offers to grant
 * write access when one is not. Each static entry point builds a checker with its own fixed set of
 * locations and passes it to check_dirs_impl. That method loops over CheckRights, a Yes/No prompt
 * and GrantAccess until every location passes, the user declines, or a pass makes no progress.
 * PLCheckImpl runs the loop on a separate STA thread and joins it, so its caller blocks until the
 * loop ends. A problem still left after the loop either opens the directories dialog or throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using BeldeRia.Directories.View;
using BeldeRia.Directories.ViewModel;
using WPFControls;
using Application = System.Windows.Application;

namespace BeldeRia.Directories.Model
{
    public class MCDirectoriesChecker
    {
        /// <summary>
        /// Locations are checked in the order they were added, and GrantAccess addresses them by
        /// that same index.
        /// </summary>
        private List<MCDirsBase> MCLocations = new List<MCDirsBase>();

        public void AddLocation(MCDirsBase location)
        {
            MCLocations.Add(location);
        }

        /// <summary>
        /// Stops at the first location that fails, and fails it if any of its three checks fails.
        /// Because || short-circuits, later checks are skipped once an earlier one fails. The ref
        /// outputs are written only on failure, so a passing call leaves them unchanged.
        /// </summary>
        public bool CheckRights(ref int problemIdx, ref string problemPath)
        {
            for (int i = 0; i < MCLocations.Count; i++)
            {
                var location = MCLocations[i];
                if (!location.CheckExistCreateDir() ||
                    !location.CheckWriteAccess() ||
                    !location.IsValid())
                {
                    problemPath = location.DirPath;
                    problemIdx = i;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The result is a fresh write-access check made after the grant, not a report on whether
        /// the grant call itself succeeded. idx must be a valid index from CheckRights.
        /// </summary>
        public bool GrantAccess(int idx)
        {
            var problemLocation = MCLocations[idx];
            problemLocation.GrantWriteModifyAccess();
            return problemLocation.CheckWriteAccess();
        }

        public static bool SimplePLCheck()
        {
            return PLCheckImpl(true);
        }

        public static bool GCCPLCheck()
        {
            return PLCheckImpl(false);
        }

        /// <summary>
        /// With true it checks the studies and temp locations and prompts the user. With false it
        /// checks only the GCC location and runs silently, because silentMode is !_on_start.
        /// </summary>
        public static bool PLCheckImpl(bool _on_start)
        {
            Thread manageThread;
            try
            {
                var checkerInstance = new MCDirectoriesChecker();
                if (_on_start )
                {
                    checkerInstance.AddLocation(new StudiesLocation());
                    checkerInstance.AddLocation(new TempFilesLocation());
                }
                else
                {
                    checkerInstance.AddLocation(new GCCLocation());
                }

                // The lambda captures this local, and Join runs before the return, so an exception
                // in the loop is seen as false.
                bool result= true; 
                manageThread = new Thread(() =>
                {
                    try{
                        check_dirs_impl(checkerInstance, false, !_on_start);
                    }catch(Exception exc){
                        Trace.TraceError(exc.Message);
                        result = false;
                    }
                });
                // STA is set because the loop may show message boxes or a window, and UI objects
                // need a single-threaded apartment.
                manageThread.SetApartmentState(ApartmentState.STA);
                manageThread.Start();
                manageThread.Join();
                return result;
            }
            catch(Exception exc)
            {
                Trace.TraceError(exc.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns true on every path, because errors are only traced. showDirsDlg is true, so an
        /// unresolved location opens the directories window instead of throwing.
        /// </summary>
        public static bool CompleteDirecoriesCheck()
        {
            try
            {
                var checkerInstance = new MCDirectoriesChecker();

                checkerInstance.AddLocation(new DBLocation());
                checkerInstance.AddLocation(new TSCacheLocation());
                checkerInstance.AddLocation(new StudiesLocation());
                checkerInstance.AddLocation(new LogsLocation());
                checkerInstance.AddLocation(new OPTLocation());

                // do the check loop
                check_dirs_impl(checkerInstance, true);
            }
            catch (Exception exc)
            {
                Trace.TraceError(exc.Message);
            }

            return true;
        }

        /// <summary>
        /// showDirsDlg is false, so an unresolved location throws inside the loop and the method
        /// returns false.
        /// </summary>
        public static bool TempDirectoryCheck()
        {
            try
            {
                var checkerInstance = new MCDirectoriesChecker();
                checkerInstance.AddLocation(new TempFilesLocation());
                
                // do the check loop
                check_dirs_impl(checkerInstance, false);
                return true;
            }
            catch (Exception exc)
            {
                Trace.TraceError(exc.Message);
                return false;
            }
        }

        private static void check_dirs_impl(MCDirectoriesChecker checkerInstance, bool showDirsDlg, bool silentMode = false)
        {
            string problemPath = String.Empty;
            int problemIdx = -1;
            int prevProblemIdx = -1;

            while (!checkerInstance.CheckRights(ref problemIdx, ref problemPath))
            {
                // CheckRights always scans from index 0, so each pass must fail at a later index
                // than the last one. Example: location 1 fails, access is granted, then the next
                // pass fails at 1 again. Then 1 <= 1, the loop stops, and problemIdx stays 1.
                if (prevProblemIdx >= 0 && problemIdx <= prevProblemIdx)
                {
                    // we're unable to go forward
                    break;
                }

                prevProblemIdx = problemIdx;
                
                // execute message box
                var msgBoxResult = CustomMessageBoxResult.None;

                try
                {
                    // Silent mode answers Yes without asking.
                    msgBoxResult = silentMode ? CustomMessageBoxResult.Yes : CustomMessageBox.Show(
                        String.Format("No write permissions to directory {0}. Set permissions automatically?" +
                        " \"No\" button will close the application.", problemPath),
                        ProductPathInfo.ProductPathInfo.ProductName,
                        CustomMessageBoxButtons.YesNo,
                        CustomMessageBoxImage.Warning);
                }
                catch (Exception exc)
                {
                    // If the custom box throws, msgBoxResult stays None, so the check below ends
                    // the loop.
                    System.Windows.Forms.MessageBox.Show(exc.Message, "Exception");
                }
                
                // breaking the loop
                if (msgBoxResult != CustomMessageBoxResult.Yes)
                {
                    break;
                }

                // trying to grant access
                if (!checkerInstance.GrantAccess(problemIdx) && !silentMode)
                {
                    CustomMessageBox.Show(String.Format("Unable to set write permissions to directory {0}", problemPath),
                    ProductPathInfo.ProductPathInfo.ProductName,
                    CustomMessageBoxButtons.OK,
                    CustomMessageBoxImage.Warning);
                    break;
                }

                // This reset is needed because CheckRights does not write problemIdx on success.
                // Once every location passes, -1 then tells the check after the loop that nothing
                // is left unresolved.
                problemIdx = -1;
            }

            // Any break leaves problemIdx at the failing index, so this branch runs whenever the
            // loop ended with a problem still open.
            if (problemIdx >= 0)
            {
                if (showDirsDlg)
                {
                    // create the control and set data context
                    MCDirectoriesWnd mcDirsWnd = new MCDirectoriesWnd();
                    mcDirsWnd.DataContext = new DirectoriesVM();
                    mcDirsWnd.Title += ProductPathInfo.ProductPathInfo.ProductName + " - Directories";
                    mcDirsWnd.ShowDialog();
                }
                else
                {
                    throw new Exception("Can't grant access");
                }
            }
        }
    }
}
