/*
 * Drives an export window. The constructor restores a cached member-type mapping from plugin data,
 * scans the open job's members to collect the distinct SDS2 member type names that pass
 * validation, and pairs each name with a GARVEREN member type for the user to edit. Export copies
 * the edited pairs back into the cache, saves it, and starts a separate STA thread. That thread
 * splits the selected version into three integers, asks ExportService for workbook bytes and
 * writes them under FileLocation. Setters raise PropertyChanged so that bound controls refresh.
 */
using System;
using DesignData.SDS2.HybridPlugins.Services;
using System.Threading.Tasks;
using System.Windows.Input;
using System.IO; 
using System.Threading;
using System.Windows;
using GARVEREN.App.Utils;
using System.ComponentModel;
using GARVEREN.Services;
using DesignData.SDS2.Setup;
using System.Collections.Generic;
using SDS2.Plugin.UI.Themes;
using DesignData.SDS2.i18n;
using System.Collections.ObjectModel;
using System.Linq;
using GARVEREN.App.Models;
using GARVEREN.App.Services;
using System.Windows.Media;

namespace GARVEREN.App.ViewModels
{

    public class ExportViewModel : INotifyPropertyChanged
    {

        private readonly SDS2InfoService SDS2InfoService;
        private ExportCachedData _cachedData;

        private readonly PluginData _pluginData;

        private string _title;
        private bool _isLoading;
        private bool _isntLoading;
        private string _fileName;
        private string _fileLocation;
        private string _selectedVersion;
        private List<string> _exportedTypes;
        private List<string> _safimportedTypes;
        private bool _isExportButtonEnabled;
        private ObservableCollection<GarverenAndSds2MemberType> _garverenAndSds2MemberTypes;
		/// <summary>
		/// Reads the user settings on every get: white for the dark appearance, black otherwise.
		/// Because it is static, a change of appearance raises no notification.
		/// </summary>
		public static Brush TextColor
		{
			get
			{
                DesignData.SDS2.Setup.UserSettings userSettings = DesignData.SDS2.Setup.UserSettings.Get();
                return userSettings.UserInterfaceAppearance == UIAppearance.Dark ? Brushes.White : Brushes.Black;
			}
		}

		public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (_title != value)
                {
                    _title = value;
                    RaisePropertyChanged("Title");
                }
            }
        }

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    RaisePropertyChanged("IsLoading");
                }
            }
        }

        /// <summary>
        /// Kept as the inverse of IsLoading by hand. The constructor sets it true, and ExportTask
        /// flips both flags at its start and flips them back in its finally block.
        /// </summary>
        public bool IsntLoading
        {
            get
            {
                return _isntLoading;
            }
            set
            {
                if (_isntLoading != value)
                {
                    _isntLoading = value;
                    RaisePropertyChanged("IsntLoading");
                }
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                if (_fileName == value)
                    return;
                _fileName = value;
                RaisePropertyChanged("FileName");
            }
        }

        public string FileLocation
        {
            get
            {
                return _fileLocation;
            }
            set
            {
                if (_fileLocation == value)
                    return;
                _fileLocation = value;
                RaisePropertyChanged("FileLocation");
            }
        }
        /// <summary>
        /// The last entry becomes the default selection in the constructor. ExportTask needs
        /// exactly three dot-separated integer parts in each entry.
        /// </summary>
        public List<string> Versions { get; set; } = new List<string>()
        {
            "1.0.0", "1.0.1", "1.0.2", "1.0.3", "1.0.4", "1.0.5", "1.0.6", "1.0.7", "1.0.8", "1.0.9", "1.1.0", "2.0.0", "2.1.0", "2.2.0", "2.3.0"
        };
        public string SelectedVersion
        {
            get
            {
                return _selectedVersion;
            }
            set
            {
                if (_selectedVersion == value)
                    return;
                _selectedVersion = value;
                RaisePropertyChanged("SelectedVersion");
            }
        }
        public List<string> ExportedTypes
        {
            get
            {
                // Each read sorts the backing list in place, so the field seen by
                // GetGarverenToSds2MemberTypes is reordered too.
                _exportedTypes.Sort();
                return _exportedTypes;
            }
            set
            {
                _exportedTypes = value;
                RaisePropertyChanged("ExportedTypes");
            }
		}

		/// <summary>
		/// The constructor assigns the static DefaultGARVERENMemTypes list itself rather than a
		/// copy, so this property and the static field refer to the same list instance.
		/// </summary>
		public List<string> GARVERENImportedTypes
		{
			get
			{
				return _safimportedTypes;
			}
			set
			{
				_safimportedTypes = value;
				RaisePropertyChanged("GARVERENImportedTypes");
			}
		}

		public bool IsExportButtonEnabled
		{
			get
			{
				return _isExportButtonEnabled;
			}
			set
			{
				_isExportButtonEnabled = value;
				RaisePropertyChanged("IsExportButtonEnabled");
			}
		}

		public List<string> LCSTypes = new List<string>()
		{
			"MinusYZX", "MinusZMinusYX", "YMinusZX", "YZMinusX", "MinusZYMinusX", "MinusYMinusZMinusX", "ZMinusYMinusX"
		};

        public static List<string> DefaultGARVERENMemTypes = new List<string>()
        {
            "beam", "beam slab", "column", "gable column", "girt", "general", "purlin", "rafter", "roof bracing", "secondary column", "truss chord", "truss diagonal", "wall bracing"
        };

        /// <summary>
        /// Used only for SDS2 types that have no cached entry. A type missing here falls back to
        /// "general". For example, "HorizontalBrace" maps to "roof bracing", while "Girt" maps to
        /// "general".
        /// </summary>
        public static Dictionary<string, string> DefaultGARVERENMemTypeMapping = new Dictionary<string, string>()
        {
            {"Beam", "beam" }, {"Column", "column" }, {"HorizontalBrace", "roof bracing" }, {"VerticalBrace", "wall bracing" }
        };

        public ExportViewModel(AppState appState, SDS2InfoService infoService, AppSettings appSettings, PluginData pluginData)
        {
            Title = string.Format(Resources.Title_GARVERENExportVersion, appSettings.MajorVersion, appSettings.MinorVersion);

			ThemeSwitcher.SwitchTheme(appState.Theme);
			SDS2InfoService = infoService;

            _pluginData = pluginData;

            // Loaded before the member scan because GetGarverenToSds2MemberTypes reads its
            // MemberTypeMapping. Export reuses the same two keys when saving, so edits carry over
            // to the next session.
            _cachedData = pluginData.Deserialize<ExportCachedData>("GARVERENExport", "CachedData");

            IsntLoading = true;

			SelectedVersion = Versions[Versions.Count - 1];
			GARVERENImportedTypes = DefaultGARVERENMemTypes;

			// Must be set before the loop. Each Contains and Add below goes through the getter,
			// which sorts the list first.
			ExportedTypes = new List<string>();

            var myJob = SDS2InfoService.OpenJob();
            foreach (DesignData.SDS2.Database.MemberHandle memberHandle in myJob.Members)
            {
                DesignData.SDS2.Model.Member member = DesignData.SDS2.Model.Member.Get(memberHandle);
                string Type = member.MemberType.Name;
                // A failing member does not add its type, so a later member of the same type is
                // validated again. A type is listed if any one of its members passes both checks.
                if (!ExportedTypes.Contains(Type))
                {
                    if (!UtilMethods.ValidateMemberType(member)) continue;
                    if (!UtilMethods.ValidateMainMaterialShape(member)) continue;
                    ExportedTypes.Add(Type);
                }
            }

            // Built only after the scan so that every collected type gets a row.
            GarverenAndSds2MemberTypes = GetGarverenToSds2MemberTypes();
        }

        public ICommand ExportCommand => new DelegateCommand(Export);

        public ICommand OpenHelpCmd => new DelegateCommand(OpenHelp);

        public ICommand CancelCmd => new DelegateCommand(Cancel);

        public ObservableCollection<GarverenAndSds2MemberType> GarverenAndSds2MemberTypes
        {
            get => _garverenAndSds2MemberTypes;

            set
            {
                if (_garverenAndSds2MemberTypes != value)
                {
                    _garverenAndSds2MemberTypes = value;
                    RaisePropertyChanged(nameof(GarverenAndSds2MemberTypes));
                }
            }
        }

        /// <summary>
        /// Rows follow the order of _exportedTypes, which is sorted by any read of ExportedTypes. A
        /// cached mapping wins over the defaults. Cached entries for types absent from this job
        /// produce no row. For example, a cache of {"Beam":"rafter"} gives Beam→rafter,
        /// Column→column, and a type named "Joist"→general.
        /// </summary>
        private ObservableCollection<GarverenAndSds2MemberType> GetGarverenToSds2MemberTypes()
        {
            var observableCollection = new ObservableCollection<GarverenAndSds2MemberType>();
            foreach(var sds2Type in _exportedTypes)
            {
                if(_cachedData.MemberTypeMapping.ContainsKey(sds2Type))
                {
                    var garverenMemType = _cachedData.MemberTypeMapping.ContainsKey(sds2Type) ? _cachedData.MemberTypeMapping[sds2Type] : sds2Type;
                    var memTypes = new GarverenAndSds2MemberType() 
                    {
                        Sds2MemberType = sds2Type,
                        GarverenMemberType = garverenMemType
                    };
                    observableCollection.Add(memTypes);
                }
                else
                {
                    var garverenMemType = DefaultGARVERENMemTypeMapping.ContainsKey(sds2Type) ? DefaultGARVERENMemTypeMapping[sds2Type] : "general";
                    var memTypes = new GarverenAndSds2MemberType()
                    {
                        Sds2MemberType = sds2Type,
                        GarverenMemberType = garverenMemType
                    };
                    observableCollection.Add(memTypes);
                }
            }

            return observableCollection;
        }

        private void Export()
        {
            // Clearing first makes the cache hold exactly the rows on screen, so mappings for
            // types not in this job are dropped. Add cannot meet a duplicate key here because the
            // rows come from distinct type names.
            _cachedData.MemberTypeMapping.Clear();
            foreach (var garverenSdsType in GarverenAndSds2MemberTypes)
            {
                _cachedData.MemberTypeMapping.Add(garverenSdsType.Sds2MemberType, garverenSdsType.GarverenMemberType);
            }

            // Saved before the export starts, so the mapping persists even if the export later
            // fails.
            _pluginData.Serialize(_cachedData, "GARVERENExport", "CachedData");

            // Runs the export off the calling thread. The apartment state must be set before
            // Start, because .NET refuses to change it once the thread is running.
            var thread = new Thread(ExportTask);

            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

		public event PropertyChangedEventHandler PropertyChanged;

		private void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private async Task OpenHelp()
        {
            await Utils.Utils.OpenHelp(false);
        }

        /// <summary>
        /// Shuts down the whole WPF application, not only this window.
        /// </summary>
        private void Cancel()
        {
        	Application.Current.Shutdown();
        }

        /// <summary>
        /// Runs on the thread started by Export. It reads the file name, location, version and the
        /// cached mapping as they stand when the export begins.
        /// </summary>
        private void ExportTask()
        {
            try
            {
                IsntLoading = false;
                IsLoading = true;

                var service = new ExportService();

                // For example, "2.3.0" splits into "2", "3" and "0", which are passed as 2, 3 and
                // 0.
                var versions = SelectedVersion.Split('.');

                if (versions.Length != 3)
                { 
                    // The early return still passes through finally, so the loading flags are
                    // restored.
                    MessageBox.Show(string.Format(Resources.Message_InvalidVersion, SelectedVersion));
                    return;
                }

                // Opens the job again rather than reusing the handle from the constructor. It
                // passes the mapping that Export has just rebuilt and saved.
                GARVERENExportDetails exportDetails = service.ExportDataWithBytes(SDS2InfoService.OpenJob(), int.Parse(versions[0]), int.Parse(versions[1]), int.Parse(versions[2]), _cachedData.MemberTypeMapping);

                if (exportDetails != null && exportDetails.Success)
                {
                    // The file is written only on success. A null or unsuccessful result shows an
                    // error message. For example, location "out" and name "model" give "out\model.xlsx".
                    File.WriteAllBytes(Path.Combine(FileLocation, FileName + ".xlsx"),exportDetails.ExportData);
                }
                else
                {
                    // A null or unsuccessful result has no exception text, so an empty detail is
                    // formatted into the message.
                    MessageBox.Show(string.Format(Resources.Message_UnknownError, string.Empty));
                }
            }
            catch (Exception ex)
            {
                // Catches any failure, including an int.Parse format error on the version parts, a
                // failure inside ExportService, or a file write error, and shows its message text.
                MessageBox.Show(string.Format(Resources.Message_UnknownError, ex.Message));
            }
            finally
            {
                IsLoading = false;
                IsntLoading = true;
            }
        }
    }
}
