/*
 * View model for the directories dialog that exposes five directory paths, one per location
 * object. Each path property reads and writes DirPath on the list entry at the index given by a
 * LocationType value, then raises change notification for the view. ResetDefault and OnCancel act
 * on every location, restoring defaults or earlier values. The base class owns the container and
 * releases it on Dispose when asked to.
 */
using System;
using System.Collections.Generic;
using ComAutomationWrappers;
using BeldeRia.Directories.Model;
using BeldeRia.Helper;
using BeldeRia.Properties;
using BrineLia;

namespace BeldeRia.Directories.ViewModel
{
    public class DirectoriesVM : TabItemComAuto
    {
        #region /// binding props

        /// <summary>
        /// Always false, so this tab never reports validation errors.
        /// </summary>
        public override bool HazErrors
        {
            get
            {
                return false;
            }
        }

        public override string Title
        {
            get
            {
                return GeneralResource.TitleDirectories;
            }
        }

        public string PathDB
        {
            get
            {
                // The cast index only works if LocationType.pos_DB matches the position where
                // DBLocation is added in the constructor. The same holds for the other four
                // properties, so changing either that order or the enum breaks the mapping.
                return MCLocations[(int)LocationType.pos_DB].DirPath;
            }
            set
            {
                MCLocations[(int)LocationType.pos_DB].DirPath = value;
                OnPropertyChanged(() => PathDB);
            }
        }

        public string PathCache
        {
            get
            {
                return MCLocations[(int)LocationType.pos_TSCache].DirPath;
            }
            set
            {
                MCLocations[(int)LocationType.pos_TSCache].DirPath = value;
                OnPropertyChanged(() => PathCache);
            }
        }

        public string PathStudies
        {
            get
            {
                return MCLocations[(int)LocationType.pos_Studies].DirPath;
            }
            set
            {
                MCLocations[(int)LocationType.pos_Studies].DirPath = value;
                OnPropertyChanged(() => PathStudies);
            }
        }

        public string PathLogs
        {
            get
            {
                return MCLocations[(int)LocationType.pos_Logs].DirPath;
            }
            set
            {
                MCLocations[(int)LocationType.pos_Logs].DirPath = value;
                OnPropertyChanged(() => PathLogs);
            }
        }

        public string PathOPT
        {
            get
            {
                return MCLocations[(int)LocationType.pos_OPT].DirPath;
            }
            set
            {
                MCLocations[(int)LocationType.pos_OPT].DirPath = value;
                OnPropertyChanged(() => PathOPT);
            }
        }

        #endregion /// binding props

        /// <summary>
        /// Order is fixed by the constructor: DB, TSCache, Studies, Logs, OPT.
        /// </summary>
        private List<MCDirsBase> MCLocations = new List<MCDirsBase>();

        /// <summary>
        /// Creates its own container and passes true, so the base Dispose also disposes that
        /// container.
        /// </summary>
        public DirectoriesVM() :
			this(new ContainerWrapper(), true)
		{ }

        /// <summary>
        /// isContainerRelease defaults to false, so a container passed in by the caller is not
        /// disposed by this view model.
        /// </summary>
        public DirectoriesVM(ContainerWrapper container, bool isContainerRelease = false)
			: base(container, isContainerRelease)
		{
            // initialize our locations storage
            MCLocations.Add(new DBLocation());
            MCLocations.Add(new TSCacheLocation());
            MCLocations.Add(new StudiesLocation());
            MCLocations.Add(new LogsLocation());
            MCLocations.Add(new OPTLocation());
        }

        #region /// public methods

        public override void SaveSettings(IntPtr hwnd)
        {
        }

        public override void RevertSettings()
        {
        }

        //Reset default
        public void ResetDefault()
        {
            foreach (var location in MCLocations)
            {
                // Notifications are raised inside the loop, so each of the five properties
                // notifies once per location, five times in all.
                location.RestoreDefault();

                // update every location in the view control
                OnPropertyChanged(() => PathDB);
                OnPropertyChanged(() => PathCache);
                OnPropertyChanged(() => PathStudies);
                OnPropertyChanged(() => PathLogs);
                OnPropertyChanged(() => PathOPT);
            }
        }

        //Cancel (dialog close)
        public void OnCancel()
        {
            foreach (var location in MCLocations)
            {
                // Unlike ResetDefault, no change notification is raised after restoring.
                location.RestoreValue();
            }
        }

        #endregion /// public methods
    }
}
