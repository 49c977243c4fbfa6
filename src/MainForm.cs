using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FTRestore.Controls;
using FTRestore.Dialogs;
using FTRestore.Entities;
using FTRestore.Properties;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.XlsIO;
using Clipboard = FTRestore.Enums.Clipboard;
using Model = FTRestore.Enums.Model;

namespace FTRestore
{
    /// <summary>
    /// Class representing the menu driven remote program input form.
    /// </summary>
    public partial class MainForm : MetroForm
    {
        #region Constants and Data Members

        /// <summary>
        /// Stores a dictionary of opened worksheet controls and their associated tab pages.
        /// </summary>
        private readonly Dictionary<WorksheetControl, TabPageAdv> _openedWorksheets;

        /// <summary>
        /// The application settings filename.
        /// </summary>
        private const string SettingsFileName = "settings.config";

        /// <summary>
        /// The path to the application settings file.
        /// </summary>
        private string _settingsPath;

        /// <summary>
        /// The path to the personal file storage area.
        /// </summary>
        private string _personalPath;

        /// <summary>
        /// The application settings object.
        /// </summary>
        private AppSettings _settings;
        
        /// <summary>
        /// Indicates whether or not it is safe to move the form window.
        /// </summary>
        private bool _moveable;

        /// <summary>
        /// The progress bar window used to display the download progress when updating the
        /// application.
        /// </summary>
        private Progress _progress;

        /// <summary>
        /// The update application checking object.
        /// </summary>
        private readonly CheckForUpdate _checkForUpdate;

        #endregion

        #region Public Methods

        /// <summary>
        /// Constructor
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because it works on controls that already
            // exist.
            Accessibility.SetHighContrastColors(this);
            _openedWorksheets = new Dictionary<WorksheetControl, TabPageAdv>();
            // The window is movable until a radio command clears this flag.
            _moveable = true;
            // The checker receives this form; OnCheckForUpdateFinished,
            // OnDownloadInstallerProgress and OnDownloadInstallerFinished are the callbacks below.
            _checkForUpdate = new CheckForUpdate(this);
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Traps the form window message so the position of the form on the screen can be
        /// controlled. It is disabled during menu commands, otherwise each successive move of the
        /// form to capture or write memory channel data if the form window is moved while the
        /// commands are being executed will corrupt and lock the serial port until the program is
        /// restarted.
        /// </summary>
        /// <param name="message">
        /// The windows message to be processed.
        /// </param>
        protected override void WndProc(ref Message message)
        {
            const int wmSyscommand = 0x0112;
            const int scMove = 0xF010;

            if (message.Msg == wmSyscommand) 
            {
                // The low four bits of the WParam of WM_SYSCOMMAND are used internally by the
                // system, so they are masked off before comparing with SC_MOVE. For example, a
                // caption drag arrives as 0xF012 and masks to 0xF010.
                int wParam = message.WParam.ToInt32() & 0xFFF0;
                if (wParam == scMove)
                {
                    if (!_moveable)
                    {
                        // Returning without calling the base procedure drops the move request, so
                        // the window stays put while a radio command has the serial port.
                        return;
                    }
                }
            }

            base.WndProc(ref message);
        }

        #endregion

        #region Event Handling Methods

        /// <summary>
        /// Called when the main form is loading.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Not used.
        /// </param>
        private void MainFormLoad(object sender, EventArgs e)
        {
            // The assembly must carry AssemblyCompany and AssemblyProduct attributes. Otherwise
            // GetCustomAttribute returns null and reading Company or Product throws.
            string company = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;
            string productName = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyProductAttribute), false)).Product;
            // Settings live under the roaming application data folder, in company\product.
            _settingsPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), company), productName);
            if (!Directory.Exists(_settingsPath))
            {
                Directory.CreateDirectory(_settingsPath);
            }

            // The personal folder is passed to the menu settings and terminal dialogs as their
            // file storage area.
            _personalPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), productName);
            if (!Directory.Exists(_personalPath))
            {
                Directory.CreateDirectory(_personalPath);
            }

            Text = Resources.CaptionMainForm;
            _settings = AppSettings.Load(Path.Combine(_settingsPath, SettingsFileName));
            // The stored window size is applied before any tabs are restored.
            _settings.MainWindow.SetToWindow(this);

            if (_settings.SaveWorksheets)
            {
                foreach (WorksheetSettings child in _settings.Worksheets)
                {
                    WorksheetControl worksheet = new WorksheetControl();
                    worksheet.SetSettings(child);
                    // AddTab with selectIt true makes the new page the selected tab, so the lookup
                    // below finds the worksheet that was just added.
                    AddTab(worksheet, true);
                    var activePage = tabControlMain.SelectedTab;
                    var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;
                    activeWorksheet.OpenWorksheet(activeWorksheet.Filename);
                }

                // The saved index may be -1 or beyond the restored tab count, because untitled
                // worksheets were not saved.
                if (_settings.SelectedWorksheet >= 0 && _settings.SelectedWorksheet < tabControlMain.TabPages.Count)
                {
                    tabControlMain.SelectedIndex = _settings.SelectedWorksheet;
                    // Called directly so the caption, tab text and save item reflect the restored
                    // selection.
                    TabControlMainSelectedIndexChanged(this, null);
                }

                // When worksheets are not remembered, the menu keeps the designer state, where
                // worksheet commands are disabled.
                UpdateMenuItems(_openedWorksheets.Count > 0);
            }
        }

        /// <summary>
        /// Called when the main form is closing.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void MainFormClosing(object sender, FormClosingEventArgs e)
        {
            // The update thread is stopped before the unsaved-changes query, so it stays stopped
            // even if the close is then cancelled.
            _checkForUpdate.StopThread();

            // Application.Exit closes with ApplicationExitCall, and FileExitClick has already
            // asked about unsaved work before calling it, so the question is not asked twice.
            if (e.CloseReason != CloseReason.ApplicationExitCall)
            {
                if (!QueryUnsaved())
                {
                    e.Cancel = true;
                    return;
                }
            }

            // The list is rebuilt from scratch so it holds only the worksheets open at this
            // moment.
            _settings.Worksheets.Clear();
            if (_settings.SaveWorksheets)
            {
                // All is used only to visit every worksheet; the lambda always returns true so the
                // walk never stops early.
                _openedWorksheets.Keys.All(o => 
                {
                    var s = o.GetSettings();
                    // Untitled worksheets have no file to reopen at the next start, so they are
                    // not stored.
                    if (!s.Filename.Equals(Resources.UntitledFilename))
                    {
                        _settings.Worksheets.Add(s);
                    }
                    return true;
                });
                // The index counts every open tab, including the untitled ones skipped above, so
                // on reload it may be out of range; MainFormLoad checks for that.
                _settings.SelectedWorksheet = tabControlMain.SelectedIndex;
            }
            
            // The window size and position are saved whether or not worksheets are remembered.
            _settings.MainWindow = WindowSize.GetFromWindow(this);
            _settings.Save(Path.Combine(_settingsPath, SettingsFileName));
        }

        /// <summary>
        /// Called when the splash window is closed.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void SplashClosed(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;
            activeWorksheet.MoveTo(1, 1);
        }

        /// <summary>
        /// Called when the user selects the menu item to create a new worksheet.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void FileNewClick(object sender, EventArgs e)
        {
            statusBarAdvPanelText.Text = Resources.StatusBarMemoryFileNew;
            // Port settings are needed before the tab exists, because AddTab titles the page with
            // the port name.
            var portSettingsDialog = new PortSettingsDialog(new PortSettings());
            if (portSettingsDialog.ShowDialog() != DialogResult.OK)
            {
                statusBarAdvPanelText.Text = Resources.StatusBarReady;
                return;
            }
            
            AddTab(new WorksheetControl(portSettingsDialog.PortSettings), true);
            var activePage = tabControlMain.SelectedTab;
            var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;
            // New worksheets take the default Excel version from the preferences.
            activeWorksheet.Version = _settings.DefaultVersion;

            UpdateMenuItems(true);
            statusBarAdvPanelText.Text = Resources.StatusBarReady;
        }

        /// <summary>
        /// Called when the user selects the menu item to open an existing worksheet.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void FileOpenClick(object sender, EventArgs e)
        {
            statusBarAdvPanelText.Text = Resources.StatusBarMemoryFileOpen;
            OpenFileDialog openWorksheetDialog = new OpenFileDialog
            {
                Filter = Resources.WorksheetFilter,
                FilterIndex = (GetSelection(_settings.DefaultVersion) + 1)
            };

            if (openWorksheetDialog.ShowDialog() != DialogResult.OK)
            {
                statusBarAdvPanelText.Text = Resources.StatusBarReady;
                return;
            }

            // Cancelling either the file dialog or the port dialog leaves no tab behind.
            var portSettingsDialog = new PortSettingsDialog(new PortSettings());
            if (portSettingsDialog.ShowDialog() != DialogResult.OK)
            {
                statusBarAdvPanelText.Text = Resources.StatusBarReady;
                return;
            }

            AddTab(new WorksheetControl(portSettingsDialog.PortSettings), true);
            var activePage = tabControlMain.SelectedTab;
            var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;
            // The chosen filter sets the version; FilterIndex 4 becomes selection 3, which is
            // Excel97to2003.
            activeWorksheet.Version = GetExcelVersion(openWorksheetDialog.FilterIndex - 1);
            activeWorksheet.OpenWorksheet(openWorksheetDialog.FileName);

            UpdateMenuItems(true);
            statusBarAdvPanelText.Text = Resources.StatusBarReady;
        }

        /// <summary>
        /// Called when the user selects the menu item to close the current worksheet.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void FileCloseClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;

            statusBarAdvPanelText.Text = Resources.StatusBarMemoryFileClose;

            if (activeWorksheet.IsDirty)
            {
                QuerySaveDialog querySaveDialog = new QuerySaveDialog
                {
                    Prompt = string.Format(Resources.MessageQuerySave, activeWorksheet.DocumentName)
                };

                switch (querySaveDialog.ShowDialog())
                {
                    // No closes the worksheet without saving.
                    case DialogResult.No:
                        break;

                    case DialogResult.Yes:
                        if (!activeWorksheet.VerifyWorksheet())
                        {
                            return;
                        }

                        // A cancelled or failed save keeps the worksheet open.
                        if (!SaveChanges(activeWorksheet))
                        {
                            statusBarAdvPanelText.Text = Resources.StatusBarReady;
                            return;
                        }
                        UpdateSaveMenuItem(false);
                        break;

                    case DialogResult.Cancel:
                        statusBarAdvPanelText.Text = Resources.StatusBarReady;
                        return;
                }
            }

            // Unregister the event handlers before closing the worksheet.
            activeWorksheet.WorksheetNameChanged -= WorksheetNameChanged;
            activeWorksheet.PortSettingsChanged -= PortSettingsChanged;

            // The page is removed from the control first and then disposed, which also disposes
            // the worksheet it contains. The dictionary entry is removed last, by key.
            tabControlMain.TabPages.Remove(activePage);
            activePage.Dispose();
            _openedWorksheets.Remove(activeWorksheet);

            // If no worksheets are opened anymore, reset the menu and caption bar.
            if (_openedWorksheets.Count == 0)
            {
                UpdateCaption(string.Empty);
                UpdateMenuItems(false);
                UpdateSaveMenuItem(false);
                UpdateEditMenuItems(false);
            }
            else
            {
                // After the removal the tab control has selected another page, so the caption and
                // save item are refreshed for it.
                activePage = tabControlMain.SelectedTab;
                activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;
                WorksheetNameChanged(activeWorksheet, null);
            }

            statusBarAdvPanelText.Text = Resources.StatusBarReady;
        }

        /// <summary>
        /// Called when the user selects the menu item to save the current worksheet.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void FileSaveClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeChild = _openedWorksheets.First(o => o.Value == activePage).Key;

            statusBarAdvPanelText.Text = Resources.StatusBarMemoryFileSave;

            if (!activeChild.IsDirty)
            {
                statusBarAdvPanelText.Text = Resources.StatusBarReady;
                return;
            }

            // This compares only the first eight characters with the untitled name, so Filename
            // must be at least eight characters long or Substring throws. Because of the
            // short-circuit, IsReadOnly is checked only for titled files. Read-only files are sent
            // to Save As instead of being overwritten.
            if (activeChild.Filename.Substring(0, 8) == Resources.UntitledFilename || new FileInfo(activeChild.Filename).IsReadOnly)
            {
                SaveAs(activeChild);
            }
            else
            {
                if (!activeChild.VerifyWorksheet())
                {
                    return;
                }

                // Overwrite the existing file.
                activeChild.SaveWorksheet(activeChild.Filename);
                UpdateSaveMenuItem(false);
            }

            statusBarAdvPanelText.Text = Resources.StatusBarReady;
        }

        /// <summary>
        /// Called when the user selects the menu item to save the current worksheet in a new file.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void FileSaveAsClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeChild = _openedWorksheets.First(o => o.Value == activePage).Key;

            statusBarAdvPanelText.Text = Resources.StatusBarMemoryFileSaveAs;
            SaveAs(activeChild);
            statusBarAdvPanelText.Text = Resources.StatusBarReady;
        }

        /// <summary>
        /// Called when the user selects the menu item to preview the current worksheet.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void FilePrintPreviewClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeChild = _openedWorksheets.First(o => o.Value == activePage).Key;

            statusBarAdvPanelText.Text = Resources.StatusBarMemoryFilePrintPreview;
            activeChild.PrintPreviewWorksheet();
            statusBarAdvPanelText.Text = Resources.StatusBarReady;
        }

        /// <summary>
        /// Called when the user selects the menu item to print the current worksheet.
        /// </summary>
        /// <param name="sender">
        /// The object that
        /// sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void FilePrintClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeChild = _openedWorksheets.First(o => o.Value == activePage).Key;

            statusBarAdvPanelText.Text = Resources.StatusBarMemoryFilePrint;
            activeChild.PrintWorksheet();
            statusBarAdvPanelText.Text = Resources.StatusBarReady;
        }

        /// <summary>
        /// Called when the user selects the menu item to import data from a CSV file into
        /// the current worksheet.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void FileImportClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeChild = _openedWorksheets.First(o => o.Value == activePage).Key;

            OpenFileDialog openWorksheetDialog = new OpenFileDialog
            {
                Filter = Resources.ImportCSVFilter,
                FilterIndex = (int)GetFormat(activeChild.Model),
                RestoreDirectory = true
            };

            if (openWorksheetDialog.ShowDialog() != DialogResult.OK)
            {
                statusBarAdvPanelText.Text = Resources.StatusBarReady;
                return;
            }

            statusBarAdvPanelText.Text = Resources.StatusBarMemoryFileImport;
            activeChild.ImportWorksheet(openWorksheetDialog.FileName, (Enums.CsvFormat)openWorksheetDialog.FilterIndex);
            statusBarAdvPanelText.Text = Resources.StatusBarReady;
        }

        /// <summary>
        /// Called when the user selects the menu item to exit the application.
        /// </summary>
        /// <param name="sender">
        /// The object that
        /// sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void FileExitClick(object sender, EventArgs e)
        {
            if (!QueryUnsaved())
            {
                return;
            }

            try
            {
                // This closes the form with ApplicationExitCall, so MainFormClosing saves the
                // settings without asking again.
                Application.Exit();
            }
            catch (Exception ex)
            {
                FlexibleMessageBox.Show(ex.Message, Resources.ExceptionAppExit, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Called when the user selects the menu item to cut data from the current worksheet.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void EditCutClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeChild = _openedWorksheets.First(o => o.Value == activePage).Key;
            activeChild.EditCut();
        }

        /// <summary>
        /// Called when the user selects the menu item to copy data from the current worksheet.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void EditCopyClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeChild = _openedWorksheets.First(o => o.Value == activePage).Key;
            activeChild.EditCopy();
        }

        /// <summary>
        /// Called when the user selects the menu item to paste data into the current worksheet.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void EditPasteClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeChild = _openedWorksheets.First(o => o.Value == activePage).Key;
            activeChild.EditPaste();
        }

        /// <summary>
        /// Called when the user selects the menu item to paste data into the current selected 
        /// cells.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void EditPasteSystemClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeChild = _openedWorksheets.First(o => o.Value == activePage).Key;
            activeChild.EditPasteSystem();
        }

        /// <summary>
        /// Called when the user selects the menu item to undo a cell entry action.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void EditUndoClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeChild = _openedWorksheets.First(o => o.Value == activePage).Key;
            activeChild.EditUndo();
        }

        /// <summary>
        /// Called when the user selects the menu item to redo a cell entry action.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void EditRedoClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeChild = _openedWorksheets.First(o => o.Value == activePage).Key;
            activeChild.EditRedo();
        }

        /// <summary>
        /// Called when the user selects the menu item to sort the current worksheet.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void EditSortClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;
            activeWorksheet.EditSort();
        }

        /// <summary>
        /// Called when the user selects the menu item to get the current memory channel
        /// data from the radio.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void GetMemoryChannelsClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;

            // Reading from the radio replaces the worksheet contents, so the user must confirm
            // first. Set and Compare do not prompt.
            if (FlexibleMessageBox.Show(Resources.MessageOverwrite, Resources.CaptionWarning, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                statusBarAdvPanelText.Text = string.Format(Resources.StatusBarMemoryRead, GetModelText(activeWorksheet.Model), activeWorksheet.PortSettings.PortName);

                menuStripMain.Enabled = false;
                // Pumps pending messages so the status text and the disabled menu are painted
                // before the blocking radio call starts.
                Application.DoEvents();
                // Window moves are blocked only for the duration of the serial transfer; see
                // WndProc for why moving during it is not allowed.
                _moveable = false;
                activeWorksheet.GetMemoryChannels(_settings);
                _moveable = true;
                statusBarAdvPanelText.Text = Resources.StatusBarReady;
                menuStripMain.Enabled = true;
            }
        }

        /// <summary>
        /// Called when the user selects the menu item to set the current memory channel data in
        /// the radio.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void SetMemoryChannelsClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;

            // The worksheet must pass verification before anything is written to the radio.
            if (!activeWorksheet.VerifyWorksheet())
            {
                return;
            }

            statusBarAdvPanelText.Text = string.Format(Resources.StatusBarMemoryWrite, GetModelText(activeWorksheet.Model), activeWorksheet.PortSettings.PortName);

            menuStripMain.Enabled = false;
            Application.DoEvents();
            _moveable = false;
            activeWorksheet.SetMemoryChannels(_settings);
            _moveable = true;
            statusBarAdvPanelText.Text = Resources.StatusBarReady;
            menuStripMain.Enabled = true;
        }

        /// <summary>
        /// Called when the user selects the menu item to compare the current worksheet with
        /// the memory channel data stored in the radio.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void CompareMemoryChannelsClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;

            if (!activeWorksheet.VerifyWorksheet())
            {
                return;
            }

            statusBarAdvPanelText.Text = string.Format(Resources.StatusBarMemoryCompare, GetModelText(activeWorksheet.Model), activeWorksheet.PortSettings.PortName);

            menuStripMain.Enabled = false;
            Application.DoEvents();
            _moveable = false;
            activeWorksheet.CompareMemoryChannels(_settings);
            _moveable = true;
            statusBarAdvPanelText.Text = Resources.StatusBarReady;
            menuStripMain.Enabled = true;
        }

        /// <summary>
        /// Called when the user selects the menu item to access radio MENU settings.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void MenuSettingsClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;
            statusBarAdvPanelText.Text = Resources.StatusBarMenuSettings;

            // The remembered file is kept per model, and an empty value is shown as the untitled
            // name. Other models always start untitled and nothing is stored back for them.
            string fileName = Resources.UntitledFilename;
            switch (activeWorksheet.Model)
            {
                case Model.FtDx1200:
                    fileName = string.IsNullOrEmpty(_settings.FtDx1200Filename) ? Resources.UntitledFilename : _settings.FtDx1200Filename;
                    break;
                case Model.FtDx3000:
                    fileName = string.IsNullOrEmpty(_settings.FtDx3000Filename) ? Resources.UntitledFilename : _settings.FtDx3000Filename;
                    break;
                case Model.Ft991:
                    fileName = string.IsNullOrEmpty(_settings.Ft991Filename) ? Resources.UntitledFilename : _settings.Ft991Filename;
                    break;
            }

            var menuDialog = new MenuSettings(_settings, activeWorksheet.PortSettings)
                        {
                            PersonalPath = _personalPath,
                            Filename = fileName,
                            Version = activeWorksheet.Version,
                            Model = activeWorksheet.Model
                        };

            menuDialog.ShowDialog();

            // The untitled name is mapped back to an empty string so settings never store it. The
            // filename is stored whatever the dialog result.
            switch (activeWorksheet.Model)
            {
                case Model.FtDx1200:
                    _settings.FtDx1200Filename = menuDialog.Filename.Equals(Resources.UntitledFilename) ? "" : menuDialog.Filename;
                    break;
                case Model.FtDx3000:
                    _settings.FtDx3000Filename = menuDialog.Filename.Equals(Resources.UntitledFilename) ? "" : menuDialog.Filename;
                    break;
                case Model.Ft991:
                    _settings.Ft991Filename = menuDialog.Filename.Equals(Resources.UntitledFilename) ? "" : menuDialog.Filename;
                    break;
            }

            statusBarAdvPanelText.Text = Resources.StatusBarReady;
        }

        /// <summary>
        /// Called when the user selects the menu item to access the CAT command terminal.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void CatCommandClick(object sender, EventArgs e)
        {
            // The terminal also opens with no worksheet; it then receives null settings.
            WorksheetSettings activeWorksheetSettings = null;

            if (tabControlMain.SelectedTab != null)
            {
                var activePage = tabControlMain.SelectedTab;
                var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;
                activeWorksheetSettings = activeWorksheet.GetSettings();
            }

            statusBarAdvPanelText.Text = Resources.StatusBarCatTerminal;
            string macroFilename = string.IsNullOrEmpty(_settings.MacroFilename) ? Resources.UntitledFilename : _settings.MacroFilename;
            var terminalDialog = new SerialTerminal(activeWorksheetSettings)
                        {
                            PersonalPath = _personalPath,
                            Filename = macroFilename
                        };
            terminalDialog.ShowDialog();

            _settings.MacroFilename = terminalDialog.Filename.Equals(Resources.UntitledFilename) ? "" : terminalDialog.Filename;
            statusBarAdvPanelText.Text = Resources.StatusBarReady;
        }

        /// <summary>
        /// Called when the user selects the menu item to access the application preferences.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void PreferencesClick(object sender, EventArgs e)
        {
            statusBarAdvPanelText.Text = Resources.StatusBarPreferences;
            var settingsDialog = new AppSettingsDialog
            {
                SaveWorksheets = _settings.SaveWorksheets,
                DefaultVersion = GetSelection(_settings.DefaultVersion),
                TextStyle = _settings.TextStyle,
                NoiseBlanker = _settings.NoiseBlanker,
                NoiseReduction = _settings.NoiseReduction,
                EnableTags = _settings.EnableTags
            };

            if (settingsDialog.ShowDialog() == DialogResult.OK)
            {
                _settings.SaveWorksheets = settingsDialog.SaveWorksheets;
                _settings.DefaultVersion = GetExcelVersion(settingsDialog.DefaultVersion);
                _settings.TextStyle = settingsDialog.TextStyle;
                _settings.NoiseBlanker = settingsDialog.NoiseBlanker;
                _settings.NoiseReduction = settingsDialog.NoiseReduction;
                _settings.EnableTags = settingsDialog.EnableTags;
            }

            statusBarAdvPanelText.Text = Resources.StatusBarReady;
        }

        /// <summary>
        /// Called when the user selects the menu item to set the radio clock time and date.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void TimeDateToolClick(object sender, EventArgs e)
        {
            if (tabControlMain.SelectedTab == null)
            {
                return;
            }

            var activePage = tabControlMain.SelectedTab;
            var activeWorksheet = _openedWorksheets.First(o => o.Value == activePage).Key;
            activeWorksheet.SetTimeAndDate();
        }

        /// <summary>
        /// Called when the user selects the menu item to check for application updates.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void CheckUpdateClick(object sender, EventArgs e)
        {
            _checkForUpdate.OnCheckForUpdate();
        }

        /// <summary>
        /// Called when the user selects the menu item to view information about the application.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void AboutClick(object sender, EventArgs e)
        {
            var aboutDialog = new AboutBox();
            aboutDialog.ShowDialog();
        }

        /// <summary>
        /// Called when the user selects a new worksheet tab.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Not used.
        /// </param>
        private void TabControlMainSelectedIndexChanged(object sender, EventArgs e)
        {
            var activePage = tabControlMain.SelectedTab;
            // On a dictionary, FirstOrDefault yields a pair with a null Key when the selected page
            // is not registered or nothing is selected. This handler also runs on Click.
            var activeWorksheet = _openedWorksheets.FirstOrDefault(o => o.Value == activePage).Key;
            if (activeWorksheet == null)
            {
                return;
            }

            WorksheetNameChanged(activeWorksheet, null);
            activeWorksheet.Focus();
        }

        /// <summary>
        /// Called when the port settings are changed.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Not used.
        /// </param>
        private void PortSettingsChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called when the name of the open document has been changed.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Not used.
        /// </param>
        private void WorksheetNameChanged(object sender, EventArgs e)
        {
            var worksheet = sender as WorksheetControl;
            if (worksheet == null)
            {
                return;
            }

            // For example, "FT-991 on COM3".
            string name = GetModelText(worksheet.Model) + " on " + worksheet.PortSettings.PortName;
            // The indexer throws if the worksheet was never added through AddTab.
            _openedWorksheets[worksheet].Text = name;

            // For example, a dirty worksheet named Memories saved as Excel 2010 gives " -
            // Memories* (Excel 2010)".
            string caption = " - " + worksheet.DocumentName + (worksheet.IsDirty ? "*" : "") + " (" + GetExcelText(worksheet.Version) + ")";
            UpdateCaption(caption);
            UpdateSaveMenuItem(worksheet.IsDirty);
        }

        /// <summary>
        /// Called when one of the clipboard functions is changed.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Information about the event handler.
        /// </param>
        private void ClipboardStateChanged(object sender, ClipboardEventArgs e)
        {
            var worksheet = sender as WorksheetControl;
            if (worksheet == null)
            {
                return;
            }

            // States not listed here leave the menu unchanged.
            switch (e.ClipboardState)
            {
                case Clipboard.CanCut:
                    menuItemCut.Enabled = e.Value;
                    break;
                case Clipboard.CanCopy:
                    menuItemCopy.Enabled = e.Value;
                    break;
                case Clipboard.CanPaste:
                    menuItemPaste.Enabled = e.Value;
                    break;
                case Clipboard.CanUndo:
                    menuItemUndo.Enabled = e.Value;
                    break;
                case Clipboard.CanRedo:
                    menuItemRedo.Enabled = e.Value;
                    break;
            }
        }

        /// <summary>
        /// Called when the sorting direction has changed on the current tab.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Not used.
        /// </param>
        private void SortDirectionChanged(object sender, EventArgs e)
        {
            var worksheet = sender as WorksheetControl;
            if (worksheet == null)
            {
                return;
            }

            // The menu text offers the opposite of the current direction: after an ascending sort
            // it offers descending.
            if (worksheet.ListSortDirection.Equals(ListSortDirection.Ascending))
            {
                menuItemSort.Text = Resources.MenuSortDescending;
            }
            else if (worksheet.ListSortDirection.Equals(ListSortDirection.Descending))
            {
                menuItemSort.Text = Resources.MenuSortAscending;
            }
            else
            {
                menuItemSort.Text = Resources.MenuSort;
            }
        }

        /// <summary>
        /// Called when a general exception has been raised.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="args">
        /// Information about the event handler.
        /// </param>
        private void ExceptionRaised(object sender, ExceptionEventArgs args)
        {
            FlexibleMessageBox.Show(args.Exception.Message, Resources.CaptionException, MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Write a log message if an exception has been raised.
            var logMessage = string.Format("{0}. Inner Exception: {1}. Stack Trace: {2}.", args.Exception.Message, args.Exception.InnerException, args.Exception.StackTrace);
            ExceptionLoggingService.Instance.WriteLog(logMessage);
        }

        /// <summary>
        /// Called when a message needs to be communicated to the user.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="args">
        /// Information about the event handler.
        /// </param>
        private void MessageRaised(object sender, MessageEventArgs args)
        {
            FlexibleMessageBox.Show(args.Message, args.Caption, args.Buttons, args.Icon, args.DefaultButton);
        }

        #endregion

        #region Method Callbacks 

        /// <summary>
        /// Called when the application update check has been completed.
        /// </summary>
        /// <param name="versionInfo">
        /// Information about the application's version when the version check is complete. 
        /// </param>
        /// <returns>
        /// Returns true if no error and the update application was downloaded, otherwise, false.
        /// </returns>
        public bool OnCheckForUpdateFinished(AppVersionInfo versionInfo)
        {
            // Any error, a missing installer address or a missing version ends the check with an
            // error message.
            if (versionInfo.Error || versionInfo.InstallerUrl.Length == 0 || versionInfo.LatestVersion == null)
            {
                FlexibleMessageBox.Show(this, Resources.MessageUpdateVersionError, Resources.CaptionUpdateApplication, MessageBoxButtons.OK);
                return false;
            }
            if (Assembly.GetExecutingAssembly().GetName().Version.CompareTo(versionInfo.LatestVersion) >= 0)
            {
                FlexibleMessageBox.Show(this, Resources.MessageUpdateCurrentVersion, Resources.CaptionUpdateApplication, MessageBoxButtons.OK);
                return false;
            }

            // The line breaks are passed as format arguments {0} and {3} of the resource text.
            string message = string.Format(Resources.MessageUpdateNewVersion, "\n\n", versionInfo.LatestVersion, versionInfo.ReleaseDate, "\n\n");
            if (FlexibleMessageBox.Show(this, message, Resources.CaptionUpdateApplication, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                _progress = new Progress
                    {
                        CancelVisible = false,
                        Label = Resources.MessageUpdateDownloading,
                        Moveable = false,
                        Maximum = 100,
                        Text = Resources.CaptionUpdateDownload,
                        TextStyle = ProgressBarTextStyles.Percentage,
                        Value = 0
                    };
                _progress.Show();

                // True tells the checker to download. _progress exists only after this point, and
                // the progress and finished callbacks rely on it.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Called as the update application is being downloaded to report the progress.
        /// </summary>
        /// <param name="length">
        /// The total number bytes to be downloaded.
        /// </param>
        /// <param name="position">
        /// The current position in the download.
        /// </param>
        public void OnDownloadInstallerProgress(int length, int position)
        {
            // The maximum is reset to the byte total on every report, so the percentage text is
            // position over length.
            _progress.Maximum = length;
            _progress.Value = position;
            // Pumps messages so the progress window repaints during the download.
            Application.DoEvents();
        }

        /// <summary>
        /// Called after the update application has been downloaded and is ready for installation.
        /// </summary>
        /// <param name="installerInfo">
        /// Information about the download installer after it is downloaded and the installation is completed.
        /// </param>
        public void OnDownloadInstallerFinished(InstallerInfo installerInfo)
        {
            // The progress window is closed before either outcome is reported.
            _progress.Dispose();
            if (installerInfo.Error)
            {
                FlexibleMessageBox.Show(this, Resources.MessageUpdateDownloadError, Resources.CaptionUpdateApplication, MessageBoxButtons.OK);
                return;
            }

            string message = string.Format(Resources.MessageUpdateStartSetup, "\n\n");
            if (DialogResult.Yes != FlexibleMessageBox.Show(this, message, Resources.CaptionUpdateApplication, MessageBoxButtons.YesNo))
            {
                try
                {
                    // An installer the user declines is deleted; any failure to delete is ignored.
                    File.Delete(installerInfo.Path);
                }
                catch
                {
                }

                return;
            }

            try
            {
                Process.Start(installerInfo.Path);
                // Exit goes through the unsaved-changes query. If the user cancels it, the
                // installer is already running and this window stays open.
                FileExitClick(this, null);
            }
            catch (Exception ex)
            {
                FlexibleMessageBox.Show(this, ex.Message, Resources.CaptionUpdateApplication, MessageBoxButtons.OK);
                try
                {
                    File.Delete(installerInfo.Path);
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Saves the specified worksheet in an new file.
        /// </summary>
        /// <param name="item">
        /// The worksheet currently displayed in the active worksheet tab.
        /// </param>
        private void SaveAs(WorksheetControl item)
        {
            SaveFileDialog saveWorksheetDialog = new SaveFileDialog();
            saveWorksheetDialog.FileName = item.DocumentName;
            saveWorksheetDialog.Filter = Resources.WorksheetFilter;
            // The dialog offers the worksheet's current version as a one-based index.
            saveWorksheetDialog.FilterIndex = (GetSelection(item.Version) + 1);

            if (saveWorksheetDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Verification happens only after a file has been chosen; a failure leaves the
            // worksheet dirty.
            if (!item.VerifyWorksheet())
            {
                return;
            }

            // The version follows the filter the user picked, not the file extension typed.
            item.Version = GetExcelVersion(saveWorksheetDialog.FilterIndex - 1);
            item.SaveWorksheet(saveWorksheetDialog.FileName);
            UpdateSaveMenuItem(false);
        }

        /// <summary>
        /// Saves the specified worksheet: an untitled worksheet under a new name, otherwise over
        /// its existing file.
        /// </summary>
        /// <param name="item">
        /// The worksheet to save.
        /// </param>
        /// <returns>
        /// Returns true if the changes were saved, false if the save was cancelled or failed.
        /// </returns>
        private bool SaveChanges(WorksheetControl item)
        {
            // This is an exact match against the untitled name, unlike the prefix test in
            // FileSaveClick.
            if (item.Filename.Equals(Resources.UntitledFilename))
            {
                SaveAs(item);
            }
            else
            {
                item.SaveWorksheet(item.Filename);
            }

            // Success is judged by the dirty flag alone. SaveAs returns silently on cancel or
            // failed verification, so SaveWorksheet must clear IsDirty on success and leave it set
            // otherwise.
            return !item.IsDirty;
        }

        /// <summary>
        /// Queries the user to save changes to an unsaved open worksheet.
        /// </summary>
        /// <returns>
        /// Returns False if the user cancelled, True to discard changes or to save them.
        /// </returns>
        private bool QueryUnsaved()
        {
            foreach (var pair in _openedWorksheets)
            {
                // Each tab is selected in turn so the user can see which worksheet the prompt is
                // about. Changing the selection raises SelectedIndexChanged, which only reads the
                // dictionary, so this enumeration stays valid.
                tabControlMain.SelectedTab = pair.Value;
                var currentChild = pair.Key;

                if (currentChild.IsDirty)
                {
                    // The form and the dialog are both made topmost so the prompt is not hidden
                    // behind other windows, for example when exit is triggered from the installer
                    // callback.
                    TopMost = true;
                    QuerySaveDialog querySaveDialog = new QuerySaveDialog
                    {
                        Prompt = string.Format(Resources.MessageQuerySave, currentChild.DocumentName),
                        TopMost = true
                    };

                    switch (querySaveDialog.ShowDialog())
                    {
                        case DialogResult.No:
                            break;

                        case DialogResult.Yes:
                            if (!currentChild.VerifyWorksheet())
                            {
                                TopMost = false;
                                return false;
                            }

                            // A cancelled or failed save counts as cancel.
                            if (!SaveChanges(currentChild))
                            {
                                TopMost = false;
                                return false;
                            }
                            break;

                        case DialogResult.Cancel:
                            TopMost = false;
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Changes the main window caption bar text.
        /// </summary>
        /// <param name="text">
        /// The new main form window caption bar text.
        /// </param>
        private void UpdateCaption(string text)
        {
            Text = Resources.CaptionMainForm + text;
        }

        /// <summary>
        /// Adds a new worksheet to the tabbed interface.
        /// </summary>
        /// <param name="newWorksheet">
        /// The worksheet control to add.
        /// </param>
        /// <param name="selectIt">
        /// Indicates if the new page should be selected or not.
        /// </param>
        private void AddTab(WorksheetControl newWorksheet, bool selectIt)
        {
            newWorksheet.Dock = DockStyle.Fill;
            // These handlers drive the caption, the Edit menu, the sort text and the message
            // boxes.
            newWorksheet.WorksheetNameChanged += WorksheetNameChanged;
            newWorksheet.ClipboardStateChanged += ClipboardStateChanged;
            newWorksheet.SortDirectionChanged += SortDirectionChanged;
            newWorksheet.ExceptionRaised += ExceptionRaised;
            newWorksheet.MessageRaised += MessageRaised;

            // This first title is replaced by the model and port text once WorksheetNameChanged
            // runs.
            var page = new TabPageAdv(newWorksheet.PortSettings.PortName);
            page.Controls.Add(newWorksheet);
            tabControlMain.TabPages.Add(page);
            // Every page in the tab control must have an entry here, because the handlers look
            // pages up with First, which throws when no entry matches.
            _openedWorksheets.Add(newWorksheet, page);

            if (selectIt)
            {
                // Selecting the page raises SelectedIndexChanged, which refreshes the caption for
                // the new worksheet.
                tabControlMain.SelectedIndex = tabControlMain.TabPages.IndexOf(page);
                newWorksheet.MoveTo(1, 1);
            }
        }

        /// <summary>
        /// Called when the close box on the page tab is selected.
        /// </summary>
        /// <param name="sender">
        /// The object that sent this event notification.
        /// </param>
        /// <param name="e">
        /// Provides information about the event handler.
        /// </param>
        private void TabPageClosing(object sender, TabPageAdvClosingEventArgs e)
        {
            var currentPage = e.TabPageAdv;
            var currentChild = _openedWorksheets.First(o => o.Value == currentPage).Key;
            if (currentChild.IsDirty)
            {
                QuerySaveDialog querySaveDialog = new QuerySaveDialog
                {
                    Prompt = string.Format(Resources.MessageQuerySave, currentChild.DocumentName)
                };

                switch (querySaveDialog.ShowDialog())
                {
                    // No falls through with Cancel unset, so the page closes without saving.
                    case DialogResult.Yes:
                        if (!currentChild.VerifyWorksheet())
                        {
                            e.Cancel = true;
                            return;
                        }

                        // A cancelled or failed save keeps the page open.
                        e.Cancel = !SaveChanges(currentChild);
                        break;

                    case DialogResult.Cancel:
                        e.Cancel = true;
                        return;
                }
            }
        }

        /// <summary>
        /// Enables or disables the worksheet related menu items.
        /// </summary>
        /// <param name="enable">
        /// If true, enables the worksheet related menu items, disables them if false.
        /// </param>
        private void UpdateMenuItems(bool enable)
        {
            // Save is left out here because UpdateSaveMenuItem drives it from the dirty state.
            // Cut, copy, paste, undo and redo follow ClipboardStateChanged.
            menuItemClose.Enabled = enable;
            menuItemSaveAs.Enabled = enable;
            menuItemPreview.Enabled = enable;
            menuItemPrint.Enabled = enable;
            menuItemImport.Enabled = enable;
            menuItemSort.Enabled = enable;
            menuItemGetMemoryChannels.Enabled = enable;
            menuItemSetMemoryChannels.Enabled = enable;
            menuItemCompareMemoryChannels.Enabled = enable;
            menuItemMenuSettings.Enabled = enable;
            menuItemSetTimeDate.Enabled = enable;
        }

        /// <summary>
        /// Enables or disable the save menu item.
        /// </summary>
        /// <param name="enable">
        /// Enables if true, disables if false.
        /// </param>
        private void UpdateSaveMenuItem(bool enable)
        {
            menuItemSave.Enabled = enable;
        }

        /// <summary>
        /// Enables or disables the edit menu items.
        /// </summary>
        /// <param name="enable">
        /// Enables the edit menu items if true, disables them otherwise.
        /// </param>
        private void UpdateEditMenuItems(bool enable)
        {
            menuItemCut.Enabled = enable;
            menuItemCopy.Enabled = enable;
            menuItemPaste.Enabled = enable;
            // Sort is also switched by UpdateMenuItems.
            menuItemSort.Enabled = enable;
        }

        /// <summary>
        /// Returns the file type save as selection.
        /// </summary>
        /// <param name="version">
        /// The Excel version supported.
        /// </param>
        /// <returns>
        /// Returns the zero based file type selection for the specified Excel version.
        /// </returns>
        private int GetSelection(ExcelVersion version)
        {
            // This is the inverse of GetExcelVersion; the order 0 to 3 must match WorksheetFilter
            // and the preferences dialog. Unknown versions map to 0, which is Excel 2013.
            switch (version)
            {
                case ExcelVersion.Excel2013:
                    return 0;
                case ExcelVersion.Excel2010:
                    return 1;
                case ExcelVersion.Excel2007:
                    return 2;
                case ExcelVersion.Excel97to2003:
                    return 3;
            }

            return 0;
        }

        /// <summary>
        /// Returns the file extension save as selection for the specified model.
        /// </summary>
        /// <param name="model">
        /// The FT-x model number.
        /// </param>
        /// <returns>
        /// Returns the file extension to be used for the specified model.
        /// </returns>
        private Enums.CsvFormat GetFormat(Model model)
        {
            switch (model)
            {
                case Model.FtDx1200:
                    return Enums.CsvFormat.AdmsDx1200;
                case Model.FtDx3000:
                    return Enums.CsvFormat.AdmsDx3000;
                case Model.Ft991:
                    return Enums.CsvFormat.Adms991;
            }

            // Models without an import format of their own, such as FtDx5000 and Ft891, get the
            // All filter.
            return Enums.CsvFormat.All;
        }

        /// <summary>
        /// Returns the Excel version based on the user selection for the default.
        /// </summary>
        /// <param name="selection">
        /// The file save as dialog window selection.
        /// </param>
        /// <returns>
        /// Returns the Excel version corresponding to the user selection.
        /// </returns>
        private ExcelVersion GetExcelVersion(int selection)
        {
            switch (selection)
            {
                case 0:
                    return ExcelVersion.Excel2013;
                case 1:
                    return ExcelVersion.Excel2010;
                case 2:
                    return ExcelVersion.Excel2007;
                case 3:
                    return ExcelVersion.Excel97to2003;
            }

            // Out-of-range selections fall back to Excel 2013; for example, FilterIndex 0 gives
            // -1.
            return ExcelVersion.Excel2013;
        }

        /// <summary>
        /// Returns the Excel version as text.
        /// </summary>
        /// <param name="version">
        /// The Excel version to convert to text.
        /// </param>
        /// <returns>
        /// Returns the converted Excel version text.
        /// </returns>
        private string GetExcelText(ExcelVersion version)
        {
            switch (version)
            {
                case ExcelVersion.Excel2013:
                    return "Excel 2013";
                case ExcelVersion.Excel2010:
                    return "Excel 2010";
                case ExcelVersion.Excel2007:
                    return "Excel 2007";
                case ExcelVersion.Excel97to2003:
                    return "Excel 97-2003";
            }

            return "Excel 2013";
        }

        /// <summary>
        /// Returns the model name as text.
        /// </summary>
        /// <param name="model">
        /// The model to convert to text.
        /// </param>
        /// <returns>
        /// Returns the converted model name.
        /// </returns>
        private string GetModelText(Model model)
        {
            switch (model)
            {
                case Model.FtDx1200:
                    return "FTDX1200";
                case Model.FtDx3000:
                    return "FTDX3000";
                case Model.FtDx5000:
                    return "FTDX5000";
                case Model.Ft891:
                    return "FT-891";
                case Model.Ft991:
                    return "FT-991";
            }

            // Models not listed here show as Unsupported in the tab text and status bar.
            return "Unsupported";
        }

        #endregion
    }
}
