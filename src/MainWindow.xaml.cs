/*
 * Code-behind for the main WPF window of a tool that edits two game settings files, a cfg file and
 * a profile file, whose entries live in shared parallel arrays on Config and Config.Profile. The
 * constructor repairs the colour theme, CheckButtons appends defaults for any expected entry that
 * is absent, and InitializeButtons copies values into sliders, check boxes and text boxes. Setting
 * isInitDone then lets later user edits write back into the arrays and enable Save. Saving runs
 * through a tag-driven dialog in BTN_DialogControl_MU that can copy backups before saveconfig
 * rewrites both files. Theme colours are stored in Settings.Default and reapplied by
 * InitializeAccent, while optional HTTP calls check the version, fetch a notice, download updates
 * and post usage records.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DayZ_Config_Tweak_Tool.Classes;
using DayZ_Config_Tweak_Tool.Properties;

namespace DayZ_Config_Tweak_Tool
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Constructors

        public MainWindow()
        {
            // Only the three known theme names pass through unchanged. Any other value, including
            // an unset or empty one, resets all six colour settings to the Dark palette with the
            // Default shade, so every later BrushConverter call receives a colour string.
            String Accent = Settings.Default.Accent;
            switch (Accent)
            {
                case "Dark":
                case "Light":
                case "Classic":
                    //nothing
                    break;
                default:
                    Settings.Default.AccentBackground = "#191919";
                    Settings.Default.AccentText = "#BDBDBD";
                    Settings.Default.AccentTextDown = "#EDEDED";

                    Settings.Default.AccentMain = "#212121";
                    Settings.Default.AccentHover = "#343434";
                    Settings.Default.AccentButtonDown = "#0E0E0E";

                    Settings.Default.Accent = "Dark";
                    Settings.Default.AccentShade = "Default";
                    break;
            }
            // InitializeComponent must run before any named element is touched, because every step
            // below reads or writes controls declared in the XAML.
            InitializeComponent();

            // The custom title bar stands in for the window chrome; DragMove is only valid while
            // the left button is held, which this event guarantees.
            titleBar.MouseLeftButtonDown += (o, e) => DragMove();

            TXT_AppTitle.Text = GlobalVars.APPNAME;
            // The tabs and spaces push the version text toward the right-hand side of the title
            // bar.
            TXT_AppTitle.Text += "\t\t\t\t          Version: " + Properties.Resources.Version;

            TXT_About_AppName.Text = GlobalVars.APPNAME;
            TXT_About_AppVersion.Text = "Version: " + Properties.Resources.Version + " [" + Properties.Resources.Date + "]";

            // The order matters. CheckButtons must append any absent entries before
            // InitializeButtons looks them up by name, because InitializeButtons indexes the
            // arrays with the IndexOf result without checking it. InitializeButtons also assigns
            // slider values, which raises ValueChanged. Because isInitDone is still false at that
            // point, those handlers neither write back nor enable Save.
            CheckButtons();
            InitializeToolTips();
            InitializeButtons();
            InitializeAccent();
            // From here on the ValueChanged and TextChanged handlers copy control values into
            // Config and switch the window into the unsaved state.
            GlobalVars.isInitDone = true;


            // ShouldPNWarn is set by CheckButtons only when the profile had no playername entry
            // and a default name was inserted.
            PNWarnCheck(GlobalVars.ShouldPNWarn);
            // InitializeNotice makes a synchronous web request, so construction waits for it to
            // succeed or fail before the window can appear.
            InitializeNotice();
            InitializeSDNotice();
            // Persists the theme colours that the fallback above or InitializeAccent may have
            // rewritten.
            Settings.Default.Save();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Posts a form-encoded record of an update download: the player name currently in TXT_PN,
        /// the outcome string, the running version and the AvailableVersion stored by the last
        /// CheckVersion. The upload is started asynchronously and not awaited. Any exception thrown
        /// while starting it is swallowed, so callers never see a network error.
        /// </summary>
        private void AddDownloadToDB(String success)
        {
            try
            {
                string uri = "http://updates.example/API/download.php";
                // Only the player name goes through Uri.EscapeDataString; the other fields are
                // appended as they are.
                string data = "username=" + Uri.EscapeDataString(TXT_PN.Text) + "&success=" + success + "&from=" + Properties.Resources.Version + "&to=" + Settings.Default.AvailableVersion;
                using (WebClient c = new WebClient())
                {
                    c.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    c.UploadStringAsync(new Uri(uri), null, data);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the same fire-and-forget pattern as AddDownloadToDB. It records which save path was
        /// taken (savetype is one of the four fixed messages passed from BTN_DialogControl_MU)
        /// together with the player name and the running version.
        /// </summary>
        private void AddSaveToDB(String savetype)
        {
            try
            {
                string uri = "http://updates.example/API/save.php";
                string data = "username=" + Uri.EscapeDataString(TXT_PN.Text) + "&version=" + Properties.Resources.Version + "&savetype=" + savetype;
                using (WebClient c = new WebClient())
                {
                    c.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    c.UploadStringAsync(new Uri(uri), null, data);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Posts only the escaped player name. Each of the four save outcomes calls it right after
        /// AddSaveToDB, and only when ProvideData is on.
        /// </summary>
        private void AddUserToDB()
        {
            try
            {
                string uri = "http://updates.example/API/user.php";
                string data = "username=" + Uri.EscapeDataString(TXT_PN.Text);
                using (WebClient c = new WebClient())
                {
                    c.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                    c.UploadStringAsync(new Uri(uri), null, data);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Toggles one of the three on/off cfg settings and its check box. Any stored value other
        /// than "0" counts as on and becomes "0"; "0" becomes "1". Example: vsync stored as "2"
        /// becomes unchecked with "0", and a second press gives checked with "1". Names other than
        /// the three cases leave both the value and the check boxes unchanged. CheckButtons
        /// guarantees that these three names exist in propertyTL.
        /// </summary>
        private void boolswitch(String name)
        {
            // The lookup uses lowercase names because propertyTL holds lowercased copies of the
            // property names, so matching ignores the case used in the file.
            int index = Array.IndexOf(Config.propertyTL, name);
            if (Config.value[index] != "0")
            {
                switch (name)
                {
                    case "vsync":
                        CB_vsync.IsChecked = false;
                        Config.value[index] = "0";
                        break;

                    case "windowed":
                        CB_Windowed.IsChecked = false;
                        Config.value[index] = "0";
                        break;

                    case "ssaoenabled":
                        CB_ssaoEnabled.IsChecked = false;
                        Config.value[index] = "0";
                        break;
                }
            }
            else
            {
                switch (name)
                {
                    case "vsync":
                        CB_vsync.IsChecked = true;
                        Config.value[index] = "1";
                        break;

                    case "windowed":
                        CB_Windowed.IsChecked = true;
                        Config.value[index] = "1";
                        break;

                    case "ssaoenabled":
                        CB_ssaoEnabled.IsChecked = true;
                        Config.value[index] = "1";
                        break;
                }
            }
        }

        private void BTN_About_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clearing fromUpdate abandons the relaunch that UpdateCloseYes prepared, so a later
            // SaveOk only hides the save panel instead of starting the downloaded file.
            if (GlobalVars.fromUpdate)
            {
                GlobalVars.fromUpdate = false;
            }
            // Toggles the About panel, then makes it the only open panel among Settings, Close and
            // Save. If one of those was showing, it is hidden and About is forced visible again,
            // even when the toggle had just hidden it.
            if (AboutGrid.Visibility != Visibility.Visible)
            {
                AboutGrid.Visibility = Visibility.Visible;
            }
            else
            {
                AboutGrid.Visibility = Visibility.Hidden;
            }

            if (SettingsGrid.Visibility == Visibility.Visible)
            {
                SettingsGrid.Visibility = Visibility.Hidden;
                AboutGrid.Visibility = Visibility.Visible;
            }

            if (CloseGrid.Visibility == Visibility.Visible)
            {
                CloseGrid.Visibility = Visibility.Hidden;
                AboutGrid.Visibility = Visibility.Visible;
            }

            if (SaveGrid.Visibility == Visibility.Visible)
            {
                SaveGrid.Visibility = Visibility.Hidden;
                AboutGrid.Visibility = Visibility.Visible;
            }

            // Restores the normal colours, because the mouse-down handler left the button in its
            // pressed colours.
            BTN_About.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
            BTN_About.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
        }

        /// <summary>
        /// TT_Save.IsHitTestVisible doubles as the saved-state flag: enableSaveButton sets it false
        /// on the first edit, while InitializeButtons and every completed save set it true. With
        /// unsaved changes this button toggles the close-confirmation panel. With nothing pending
        /// it exits, unless the notice panel is up, in which case the click only dismisses the
        /// notice.
        /// </summary>
        private void BTN_Close_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (GlobalVars.fromUpdate)
            {
                GlobalVars.fromUpdate = false;
            }
            if (TT_Save.IsHitTestVisible == false)
            {
                // The close confirmation and the save dialog appear together, so an open save
                // panel is hidden first.
                if (SaveGrid.Visibility == Visibility.Visible)
                {
                    SaveGrid.Visibility = Visibility.Hidden;
                }
                if (CloseGrid.Visibility == Visibility.Hidden)
                {
                    CloseGrid.Visibility = Visibility.Visible;
                }
                else
                {
                    CloseGrid.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                if (NoticeGrid.Visibility != Visibility.Visible)
                {
                    Close();
                }
                else
                {
                    NoticeGrid.Visibility = Visibility.Hidden;
                }
            }

            // Whichever path was taken, the clicked TextBlock returns from its pressed colours to
            // the normal theme colours.
            TextBlock thisb = sender as TextBlock;
            thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
            thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
        }

        /// <summary>
        /// Shared mouse-down look for TextBlock buttons: the pressed background and text colours of
        /// the current theme. The matching mouse-up handlers, or the mouse-leave handler below,
        /// restore the normal colours.
        /// </summary>
        private void BTN_Control_MD(object sender, MouseButtonEventArgs e)
        {
            TextBlock thisb = sender as TextBlock;
            thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentButtonDown) as SolidColorBrush;
            thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
        }

        /// <summary>
        /// Hover changes only the background, so text keeps whatever colour its state gave it, such
        /// as the pressed text of a disabled button.
        /// </summary>
        private void BTN_Control_ME(object sender, MouseEventArgs e)
        {
            TextBlock thisb = sender as TextBlock;
            thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;
        }

        /// <summary>
        /// Only enabled buttons get their normal colours back on leave. A disabled Save or
        /// GeneralTweak button therefore keeps the pressed colours that mark it as saved or already
        /// applied.
        /// </summary>
        private void BTN_Control_ML(object sender, MouseEventArgs e)
        {
            TextBlock thisb = sender as TextBlock;
            if (thisb.IsEnabled)
            {
                thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
                thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
            }
        }

        /// <summary>
        /// One handler for every dialog button, dispatched on the Tag string. The save flow runs as
        /// follows: BTN_Save_MouseUp shows the SM Yes/No pair. SaveYes asks about backups, using
        /// the overwrite pair (OB) when both backup files exist and the create pair (CB) otherwise.
        /// Each of the four answers calls saveconfig, marks the state saved and shows SM_Close.
        /// SaveOk then closes the panel, or relaunches after an update. Tags that match no case do
        /// nothing.
        /// </summary>
        private void BTN_DialogControl_MU(object sender, MouseButtonEventArgs e)
        {
            TextBlock thisb = sender as TextBlock;
            switch (thisb.Tag.ToString())
            {
                case "CloseYes":
                    Close();
                    break;

                case "CloseNo":
                    CloseGrid.Visibility = Visibility.Hidden;
                    break;

                case "SaveYes":
                    // The overwrite question needs both backups to exist. If only one exists, the
                    // create path is taken, and it overwrites that one anyway.
                    if (File.Exists(GlobalVars.cfg_backup_path) && File.Exists(GlobalVars.prf_backup_path))
                    {
                        TXT_SaveMessage.Text = "Would you like to overwrite your backup files?";
                        BTN_SM_Yes.Visibility = Visibility.Hidden;
                        BTN_SM_No.Visibility = Visibility.Hidden;
                        BTN_OB_Yes.Visibility = Visibility.Visible;
                        BTN_OB_No.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        TXT_SaveMessage.Text = "Would you like to create backup files?";
                        BTN_SM_Yes.Visibility = Visibility.Hidden;
                        BTN_SM_No.Visibility = Visibility.Hidden;
                        BTN_CB_Yes.Visibility = Visibility.Visible;
                        BTN_CB_No.Visibility = Visibility.Visible;
                    }
                    break;

                case "SaveNo":
                    BTN_SM_Yes.Visibility = Visibility.Hidden;
                    BTN_SM_No.Visibility = Visibility.Hidden;
                    TXT_SaveMessage.Text = "Settings were not saved.";
                    BTN_SM_Close.Visibility = Visibility.Visible;
                    break;

                // The backups are copied from the files on disk before saveconfig rewrites them,
                // so they hold the contents from before this save. The true argument lets
                // File.Copy replace the existing backups.
                case "OverwriteYes":
                    BTN_OB_Yes.Visibility = Visibility.Hidden;
                    BTN_OB_No.Visibility = Visibility.Hidden;

                    File.Copy(GlobalVars.cfg_path, GlobalVars.cfg_backup_path, true);
                    File.Copy(GlobalVars.prf_path, GlobalVars.prf_backup_path, true);
                    saveconfig();
                    TXT_SaveMessage.Text = "Configuration saved.\nBackup config files were overwritten.";
                    // Disabling Save and making TT_Save hit-testable mark the state as saved;
                    // BTN_Close_MouseUp and UpdateCloseYes read that flag.
                    BTN_Save.IsEnabled = false;
                    TT_Save.IsHitTestVisible = true;

                    BTN_SM_Close.Visibility = Visibility.Visible;
                    BTN_Save.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
                    BTN_Save.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentButtonDown) as SolidColorBrush;

                    // The report is sent only when the user allows data sharing; the outcome text
                    // tells the four save paths apart.
                    if (Settings.Default.ProvideData)
                    {
                        AddSaveToDB("Overwrote the backup.");
                        AddUserToDB();
                    }

                    break;

                case "OverwriteNo":
                    BTN_OB_Yes.Visibility = Visibility.Hidden;
                    BTN_OB_No.Visibility = Visibility.Hidden;
                    saveconfig();
                    TXT_SaveMessage.Text = "Configuration saved.\nBackup config files were not touched.";
                    BTN_Save.IsEnabled = false;
                    TT_Save.IsHitTestVisible = true;

                    BTN_SM_Close.Visibility = Visibility.Visible;
                    BTN_Save.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
                    BTN_Save.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentButtonDown) as SolidColorBrush;

                    if (Settings.Default.ProvideData)
                    {
                        AddSaveToDB("Did not overwrite backup.");
                        AddUserToDB();
                    }
                    break;

                case "CreateBackupYes":
                    BTN_CB_Yes.Visibility = Visibility.Hidden;
                    BTN_CB_No.Visibility = Visibility.Hidden;

                    // Each Exists check picks between a plain copy and an overwriting copy. The
                    // plain overload throws if the target already exists, and the check keeps the
                    // code from reaching it in that case. Either way, the backup ends up as a copy
                    // of the current file.
                    if (!File.Exists(GlobalVars.cfg_backup_path))
                    {
                        File.Copy(GlobalVars.cfg_path, GlobalVars.cfg_backup_path);
                    }
                    else
                    {
                        File.Copy(GlobalVars.cfg_path, GlobalVars.cfg_backup_path, true);
                    }
                    if (!File.Exists(GlobalVars.prf_backup_path))
                    {
                        File.Copy(GlobalVars.prf_path, GlobalVars.prf_backup_path);
                    }
                    else
                    {
                        File.Copy(GlobalVars.prf_path, GlobalVars.prf_backup_path, true);
                    }
                    saveconfig();
                    TXT_SaveMessage.Text = "Configuration saved.\nBackup config files have been created.";
                    BTN_Save.IsEnabled = false;
                    TT_Save.IsHitTestVisible = true;

                    BTN_SM_Close.Visibility = Visibility.Visible;
                    BTN_Save.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
                    BTN_Save.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentButtonDown) as SolidColorBrush;

                    if (Settings.Default.ProvideData)
                    {
                        AddSaveToDB("Created a backup.");
                        AddUserToDB();
                    }
                    break;

                case "CreateBackupNo":
                    BTN_CB_Yes.Visibility = Visibility.Hidden;
                    BTN_CB_No.Visibility = Visibility.Hidden;

                    // Saves without touching any backup file.
                    saveconfig();
                    TXT_SaveMessage.Text = "Configuration saved.\nBackup config files were not created.";
                    BTN_Save.IsEnabled = false;
                    TT_Save.IsHitTestVisible = true;

                    BTN_SM_Close.Visibility = Visibility.Visible;
                    BTN_Save.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
                    BTN_Save.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentButtonDown) as SolidColorBrush;

                    if (Settings.Default.ProvideData)
                    {
                        AddSaveToDB("Did not create a backup.");
                        AddUserToDB();
                    }

                    break;

                case "SaveOk":
                    // fromUpdate is set only by UpdateCloseYes. In that case the window closes and
                    // the downloaded executable at DLPath, set in BTN_GNV_MouseUp, is started.
                    // Otherwise the save panel just hides.
                    if (GlobalVars.fromUpdate)
                    {
                        BTN_SM_Close.Visibility = Visibility.Hidden;
                        SaveGrid.Visibility = Visibility.Hidden;
                        // Close returns to this handler, so Process.Start still runs afterwards
                        // and launches the new executable as this window goes away.
                        Close();
                        System.Diagnostics.Process.Start(GlobalVars.DLPath);
                    }
                    else
                    {
                        BTN_SM_Close.Visibility = Visibility.Hidden;
                        SaveGrid.Visibility = Visibility.Hidden;
                    }
                    break;

                case "UpdateCloseYes":
                    // When nothing is unsaved, the app closes and starts the downloaded file at
                    // once. Otherwise the save prompt is reused with update wording. Answering
                    // SaveNo leaves fromUpdate set, so SaveOk still relaunches, just without
                    // saving.
                    if (TT_Save.IsHitTestVisible == true)
                    {
                        Close();
                        System.Diagnostics.Process.Start(GlobalVars.DLPath);
                    }
                    else
                    {
                        UpdateCloseGrid.Visibility = Visibility.Hidden;
                        SettingsGrid.Visibility = Visibility.Hidden;
                        SaveGrid.Visibility = Visibility.Visible;
                        BTN_OB_Yes.Visibility = Visibility.Hidden;
                        BTN_OB_No.Visibility = Visibility.Hidden;
                        BTN_CB_Yes.Visibility = Visibility.Hidden;
                        BTN_CB_No.Visibility = Visibility.Hidden;

                        BTN_SM_Close.Visibility = Visibility.Hidden;
                        SaveGrid.Visibility = Visibility.Visible;
                        TXT_SaveMessage.Text = "Do you want to save your settings before relaunching the app?";
                        BTN_SM_Yes.Visibility = Visibility.Visible;
                        BTN_SM_No.Visibility = Visibility.Visible;

                        // The About, Settings and Close buttons clear this flag, which cancels the
                        // relaunch if the user turns away from the prompt.
                        GlobalVars.fromUpdate = true;
                    }
                    break;

                case "UpdateCloseNo":
                    UpdateCloseGrid.Visibility = Visibility.Hidden;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the query string for a donation page from fixed values and opens it. item_name is
        /// already percent-encoded, so it is appended without further escaping.
        /// </summary>
        private void BTN_Donate_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string business = "donations@example.com";
            string item_name = "Donation%20for%20DayZ%20Config%20Tweak%20Tool.%20Thank%20You!";
            string lc = "HR";
            string currency_code = "EUR";

            // Process.Start given a URL hands it to the system's default handler, normally the web
            // browser.
            System.Diagnostics.Process.Start("https://www.paypal.com/cgi-bin/webscr?cmd=_donations" +
                "&business=" + business +
                "&lc=" + lc +
                "&item_name=" + item_name +
                "&currency_code=" + currency_code +
                "&bn=PP%2dDonationsBF");
        }

        private void BTN_DZF_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Opens an external forum thread the same way the donate button opens its page.
            System.Diagnostics.Process.Start("https://forums.dayzgame.com/index.php?/topic/228617-release-dayz-config-tweak-tool/");
        }

        private void BTN_DZRPF_MouseUp(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.dayzrp.com/t-Release-DayZ-Configuration-tool");
        }

        private void BTN_GeneralTweak_MouseUp(object sender, RoutedEventArgs e)
        {
            // Writes the four values the tweak stands for: both frames-ahead cfg entries become
            // "1", and profile mouse smoothing and floating zone area become "0". CheckButtons
            // guarantees that all four entries exist, so the IndexOf results are valid.
            int index = Array.IndexOf(Config.propertyTL, "gpu_maxframesahead");
            Config.value[index] = "1";
            index = Array.IndexOf(Config.propertyTL, "gpu_detectedframesahead");
            Config.value[index] = "1";

            index = Array.IndexOf(Config.Profile.propertyTL, "mousesmoothing");
            Config.Profile.value[index] = "0";
            index = Array.IndexOf(Config.Profile.propertyTL, "floatingzonearea");
            Config.Profile.value[index] = "0";

            // The button is disabled in its pressed colours, and TT_GeneralTweak is made
            // hit-testable. This is the same state InitializeButtons produces when these values
            // are already in place, and InitializeAccent reads that flag to keep the pressed look
            // across theme changes.
            TextBlock thisb = sender as TextBlock;
            TT_GeneralTweak.IsHitTestVisible = true;

            thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
            thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentButtonDown) as SolidColorBrush;
            thisb.IsEnabled = false;

            enableSaveButton();
        }

        private void BTN_GNV_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string uri = "http://updates.example/downloads/";

            // The file name is a fixed prefix followed by AvailableVersion and ".exe". For
            // example, a stored version of 1.5 requests ".../downloads/" plus the prefix and
            // "v1.5.exe".
            string ver = "DayZ Config Tweak tool v" + Settings.Default.AvailableVersion + ".exe";

            // The progress rectangle is painted in the highlight colour while downloading.
            // DLWC_DownloadProgressChanged widens it, and DLWC_DownloadFileCompleted resets it to
            // the background colour.
            PB_GNV.Fill = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
            using (WebClient Client = new WebClient())
            {
                string url = uri + ver;
                // DLPath keeps the full local target so SaveOk and UpdateCloseYes can start the
                // downloaded executable later.
                GlobalVars.DLPath = GlobalVars.dl_path + "\\" + ver;
                // This catch covers only errors raised while starting the download. Failures
                // during the transfer arrive in DLWC_DownloadFileCompleted instead.
                try
                {
                    Client.DownloadFileAsync(new Uri(url), GlobalVars.DLPath);
                    Client.DownloadProgressChanged += DLWC_DownloadProgressChanged;
                    Client.DownloadFileCompleted += DLWC_DownloadFileCompleted;
                }
                catch
                {
                    MessageBox.Show("There was an error downloading the file.", GlobalVars.APPNAME, MessageBoxButton.OK, MessageBoxImage.Hand);
                    if (Settings.Default.ProvideData)
                    {
                        AddDownloadToDB("Failed");
                    }

                    return;
                }
            }
        }

        private void BTN_NC_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Recording NoticeShown stops InitializeNotice from showing the panel again for the
            // same notice date.
            NoticeGrid.Visibility = Visibility.Hidden;
            Settings.Default.NoticeShown = true;
            Settings.Default.Save();
        }

        private void BTN_OW_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the tool's website in the default browser.
            System.Diagnostics.Process.Start("http://updates.example/");
        }

        private void BTN_PD_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Flips ProvideData, which gates every AddDownloadToDB, AddSaveToDB and AddUserToDB
            // call. It is saved at once so the choice survives a restart, and CB_PD mirrors the
            // new value.
            if (Settings.Default.ProvideData)
            {
                CB_PD.IsChecked = false;
                Settings.Default.ProvideData = false;
                Settings.Default.Save();
            }
            else
            {
                CB_PD.IsChecked = true;
                Settings.Default.ProvideData = true;
                Settings.Default.Save();
            }
        }

        private void BTN_RO_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clears the remembered read-only flags, so saveconfig no longer sets the attribute
            // back after writing. The attribute is also removed from both files now.
            // InitializeButtons shows this button only when at least one file was read-only, and
            // it disables itself after one use.
            BTN_RO.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentButtonDown) as SolidColorBrush;
            BTN_RO.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
            GlobalVars.wascfgRO = false;
            GlobalVars.wasprfRO = false;

            FileInfo cfg_rov = new FileInfo(GlobalVars.cfg_path);
            FileInfo prf_rov = new FileInfo(GlobalVars.prf_path);

            cfg_rov.IsReadOnly = false;
            prf_rov.IsReadOnly = false;
            BTN_RO.IsEnabled = false;
        }

        private void BTN_Save_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the save dialog at its first step. The answer pairs and the close button left
            // over from an earlier run are hidden, so only Yes/No is offered.
            BTN_OB_Yes.Visibility = Visibility.Hidden;
            BTN_OB_No.Visibility = Visibility.Hidden;
            BTN_CB_Yes.Visibility = Visibility.Hidden;
            BTN_CB_No.Visibility = Visibility.Hidden;

            BTN_SM_Close.Visibility = Visibility.Hidden;
            SaveGrid.Visibility = Visibility.Visible;
            TXT_SaveMessage.Text = "Are you sure you want to save these settings?";
            BTN_SM_Yes.Visibility = Visibility.Visible;
            BTN_SM_No.Visibility = Visibility.Visible;
        }

        private void BTN_SDNC_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Dismissing the data notice also turns ProvideData on, and both flags are saved, so
            // the notice appears only until this button is pressed once.
            SDNoticeGrid.Visibility = Visibility.Hidden;
            Settings.Default.SDNoticeShown = true;
            Settings.Default.ProvideData = true;
            Settings.Default.Save();
        }

        private void BTN_Settings_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Same panel toggling as BTN_About_MouseUp, with Settings as the panel that ends up
            // open.
            if (GlobalVars.fromUpdate)
            {
                GlobalVars.fromUpdate = false;
            }
            if (SettingsGrid.Visibility != Visibility.Visible)
            {
                SettingsGrid.Visibility = Visibility.Visible;
            }
            else
            {
                SettingsGrid.Visibility = Visibility.Hidden;
            }

            if (AboutGrid.Visibility == Visibility.Visible)
            {
                AboutGrid.Visibility = Visibility.Hidden;
                SettingsGrid.Visibility = Visibility.Visible;
            }

            if (CloseGrid.Visibility == Visibility.Visible)
            {
                CloseGrid.Visibility = Visibility.Hidden;
                SettingsGrid.Visibility = Visibility.Visible;
            }

            if (SaveGrid.Visibility == Visibility.Visible)
            {
                SaveGrid.Visibility = Visibility.Hidden;
                SettingsGrid.Visibility = Visibility.Visible;
            }

            BTN_Settings.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
            BTN_Settings.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
        }

        private void BTN_ssaoEnabled_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Toggles the value and the check box through boolswitch. The button is left in hover
            // colours because the pointer is still over it, and Save is enabled.
            boolswitch("ssaoenabled");
            TextBlock thisb = sender as TextBlock;
            thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
            thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;
            enableSaveButton();
        }

        private void BTN_TH_Control_MU(object sender, MouseEventArgs e)
        {
            TextBlock thisb = sender as TextBlock;
            // Theme buttons carry the theme name in their Text. Choosing a different theme resets
            // the shade to Default, stores the new theme and lets InitializeAccent recolour
            // everything. Clicking the current theme only refreshes the hover colours. Settings
            // are saved either way.
            if (thisb.Text != Settings.Default.Accent)
            {
                Settings.Default.AccentShade = "Default";
                switch (thisb.Text)
                {
                    case "Dark":
                        Settings.Default.Accent = thisb.Text;
                        InitializeAccent();

                        if (Settings.Default.Accent == "Light")
                        {
                            BTN_TH_Light.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Light.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
                        }
                        else if (Settings.Default.Accent == "Classic")
                        {
                            BTN_TH_Classic.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Classic.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
                        }

                        // SettingsGrid TextBlocks with a non-empty Tag are shown only when the Tag
                        // contains the chosen theme name, so each theme exposes its own shade
                        // buttons. Convert.ToString turns a null Tag into an empty string, so
                        // untagged blocks fail the length test and keep their visibility.
                        foreach (object thisc in SettingsGrid.Children)
                        {
                            if (thisc is TextBlock)
                            {
                                String tag = Convert.ToString((thisc as TextBlock).Tag);
                                if ((tag.Length > 0) && (tag != null))
                                {
                                    if (!tag.Contains(thisb.Text))
                                    {
                                        (thisc as TextBlock).Visibility = Visibility.Hidden;
                                    }
                                    else
                                    {
                                        (thisc as TextBlock).Visibility = Visibility.Visible;
                                    }
                                }
                            }
                        }
                        // The clicked theme button keeps hover colours because the pointer is
                        // still over it.
                        thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                        thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;

                        break;

                    case "Light":
                        Settings.Default.Accent = thisb.Text;
                        InitializeAccent();

                        if (Settings.Default.Accent == "Dark")
                        {
                            BTN_TH_Dark.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Dark.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
                        }
                        else if (Settings.Default.Accent == "Classic")
                        {
                            BTN_TH_Classic.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Classic.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
                        }

                        foreach (object thisc in SettingsGrid.Children)
                        {
                            if (thisc is TextBlock)
                            {
                                String tag = Convert.ToString((thisc as TextBlock).Tag);
                                if ((tag.Length > 0) && (tag != null))
                                {
                                    if (!tag.Contains(thisb.Text))
                                    {
                                        (thisc as TextBlock).Visibility = Visibility.Hidden;
                                    }
                                    else
                                    {
                                        (thisc as TextBlock).Visibility = Visibility.Visible;
                                    }
                                }
                            }
                        }

                        thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                        thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;

                        break;

                    case "Classic":
                        Settings.Default.Accent = thisb.Text;
                        InitializeAccent();

                        if (Settings.Default.Accent == "Dark")
                        {
                            BTN_TH_Dark.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Dark.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
                        }
                        else if (Settings.Default.Accent == "Light")
                        {
                            BTN_TH_Light.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                            BTN_TH_Light.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
                        }

                        foreach (object thisc in SettingsGrid.Children)
                        {
                            if (thisc is TextBlock)
                            {
                                String tag = Convert.ToString((thisc as TextBlock).Tag);
                                if ((tag.Length > 0) && (tag != null))
                                {
                                    if (!tag.Contains(thisb.Text))
                                    {
                                        (thisc as TextBlock).Visibility = Visibility.Hidden;
                                    }
                                    else
                                    {
                                        (thisc as TextBlock).Visibility = Visibility.Visible;
                                    }
                                }
                            }
                        }
                        thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                        thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;

                        break;
                }
            }
            else
            {
                thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;
            }
            // Settings are saved on every click, including one on the already active theme.
            Settings.Default.Save();
        }

        private void BTN_TS_Control_MU(object sender, MouseEventArgs e)
        {
            TextBlock thisb = sender as TextBlock;
            // Shade buttons carry the shade name in their Text. A different shade is stored and
            // saved, and InitializeAccent then applies it to the current theme. Clicking the
            // active shade only refreshes the hover colours.
            if (thisb.Text != Settings.Default.AccentShade)
            {
                Settings.Default.AccentShade = thisb.Text;
                Settings.Default.Save();
                InitializeAccent();
            }
            else
            {
                thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;
            }
        }

        private void BTN_vsync_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Same toggle pattern as BTN_ssaoEnabled_MouseUp, applied to the vsync entry.
            boolswitch("vsync");
            TextBlock thisb = sender as TextBlock;
            thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
            thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;
            enableSaveButton();
        }

        private void BTN_Windowed_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Same toggle pattern as BTN_ssaoEnabled_MouseUp, applied to the windowed entry.
            boolswitch("windowed");
            TextBlock thisb = sender as TextBlock;
            thisb.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
            thisb.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;
            enableSaveButton();
        }

        /// <summary>
        /// For every setting the window edits, appends a default entry at index cfgLines or
        /// prfLines when its lowercase name is absent, then advances that count. Because it writes
        /// past the current count, the arrays must have room beyond it. Example: a cfg without
        /// vsync and cfgLines 40 gets property[40] "vsync" and value "0", and cfgLines becomes 41,
        /// so saveconfig later writes the new line too.
        /// </summary>
        private void CheckButtons()
        {
            if (Array.IndexOf(Config.propertyTL, "gpu_maxframesahead") < 0)
            {
                // property keeps the spelling written to the file, while propertyTL holds the
                // lowercase key used by every lookup.
                Config.property[GlobalVars.cfgLines] = "GPU_MaxFramesAhead";
                Config.propertyTL[GlobalVars.cfgLines] = Config.property[GlobalVars.cfgLines].ToLower();
                Config.value[GlobalVars.cfgLines] = "1";
                GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Config.propertyTL, "gpu_detectedframesahead") < 0)
            {
                Config.property[GlobalVars.cfgLines] = "GPU_DetectedFramesAhead";
                Config.propertyTL[GlobalVars.cfgLines] = Config.property[GlobalVars.cfgLines].ToLower();
                Config.value[GlobalVars.cfgLines] = "1";
                GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "mousesmoothing") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "mouseSmoothing";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                Config.Profile.value[GlobalVars.prfLines] = "0";
                // Profile entries also need goodType set to true, otherwise saveconfig would write
                // the raw line slot instead of name=value.
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "floatingzonearea") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "floatingZoneArea";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                Config.Profile.value[GlobalVars.prfLines] = "0";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.propertyTL, "vsync") < 0)
            {
                Config.property[GlobalVars.cfgLines] = "vsync";
                Config.propertyTL[GlobalVars.cfgLines] = Config.property[GlobalVars.cfgLines].ToLower();
                Config.value[GlobalVars.cfgLines] = "0";
                GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Config.propertyTL, "windowed") < 0)
            {
                Config.property[GlobalVars.cfgLines] = "Windowed";
                Config.propertyTL[GlobalVars.cfgLines] = Config.property[GlobalVars.cfgLines].ToLower();
                Config.value[GlobalVars.cfgLines] = "0";
                GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Config.propertyTL, "ssaoenabled") < 0)
            {
                Config.property[GlobalVars.cfgLines] = "ssaoEnabled";
                Config.propertyTL[GlobalVars.cfgLines] = Config.property[GlobalVars.cfgLines].ToLower();
                Config.value[GlobalVars.cfgLines] = "0";
                GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Config.propertyTL, "hdrprecision") < 0)
            {
                Config.property[GlobalVars.cfgLines] = "HDRPrecision";
                Config.propertyTL[GlobalVars.cfgLines] = Config.property[GlobalVars.cfgLines].ToLower();
                Config.value[GlobalVars.cfgLines] = "8";
                GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Config.propertyTL, "atoc") < 0)
            {
                Config.property[GlobalVars.cfgLines] = "AToC";
                Config.propertyTL[GlobalVars.cfgLines] = Config.property[GlobalVars.cfgLines].ToLower();
                Config.value[GlobalVars.cfgLines] = "0";
                GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Config.propertyTL, "postfx") < 0)
            {
                Config.property[GlobalVars.cfgLines] = "postFX";
                Config.propertyTL[GlobalVars.cfgLines] = Config.property[GlobalVars.cfgLines].ToLower();
                Config.value[GlobalVars.cfgLines] = "0";
                GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Config.propertyTL, "fsaa") < 0)
            {
                Config.property[GlobalVars.cfgLines] = "FSAA";
                Config.propertyTL[GlobalVars.cfgLines] = Config.property[GlobalVars.cfgLines].ToLower();
                Config.value[GlobalVars.cfgLines] = "0";
                GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Config.propertyTL, "ppaa") < 0)
            {
                Config.property[GlobalVars.cfgLines] = "PPAA";
                Config.propertyTL[GlobalVars.cfgLines] = Config.property[GlobalVars.cfgLines].ToLower();
                Config.value[GlobalVars.cfgLines] = "0";
                GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Config.propertyTL, "swlayerscount") < 0)
            {
                Config.property[GlobalVars.cfgLines] = "SWLayersCount";
                Config.propertyTL[GlobalVars.cfgLines] = Config.property[GlobalVars.cfgLines].ToLower();
                Config.value[GlobalVars.cfgLines] = "0";
                GlobalVars.cfgLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "terraingrid") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "terrainGrid";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                // terrainGrid defaults to "25", which terrainGridSliderInit maps to slider step 1.
                Config.Profile.value[GlobalVars.prfLines] = "25";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "viewdistance") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "viewDistance";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                Config.Profile.value[GlobalVars.prfLines] = "1600";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "scenecomplexity") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "sceneComplexity";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                Config.Profile.value[GlobalVars.prfLines] = "200000";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "shadingquality") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "shadingQuality";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                Config.Profile.value[GlobalVars.prfLines] = "8";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "shadowquality") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "shadowQuality";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                Config.Profile.value[GlobalVars.prfLines] = "0";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "shadowzdistance") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "shadowZDistance";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                Config.Profile.value[GlobalVars.prfLines] = "50";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "anisofilter") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "anisoFilter";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                Config.Profile.value[GlobalVars.prfLines] = "0";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "texquality") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "TexQuality";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                Config.Profile.value[GlobalVars.prfLines] = "2";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "texmemory") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "TexMemory";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                Config.Profile.value[GlobalVars.prfLines] = "4";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "playername") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "playerName";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                // The default player name comes from Settings.ProfileName wrapped in double
                // quotes, the form the profile uses for this string. InitializeButtons strips the
                // quotes for display, and TXT_PN_TextChanged adds them back. ShouldPNWarn makes
                // the constructor show the warning panel.
                Config.Profile.value[GlobalVars.prfLines] = '\"' + Settings.Default.ProfileName + '\"';
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
                GlobalVars.ShouldPNWarn = true;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "lastmpserver") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "lastMPServer";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                // Unlike playerName, the last-server defaults are stored without quotes.
                Config.Profile.value[GlobalVars.prfLines] = "Unknown";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
            if (Array.IndexOf(Config.Profile.propertyTL, "lastmpservername") < 0)
            {
                Config.Profile.property[GlobalVars.prfLines] = "lastMPServerName";
                Config.Profile.propertyTL[GlobalVars.prfLines] = Config.Profile.property[GlobalVars.prfLines].ToLower();
                Config.Profile.value[GlobalVars.prfLines] = "Unknown";
                Config.Profile.goodType[GlobalVars.prfLines] = true;
                GlobalVars.prfLines++;
            }
        }

        /// <summary>
        /// Reads the first line of the remote version file into AvailableVersion and saves it, then
        /// compares it with the running version. The request is synchronous, so the UI waits for
        /// it. Any exception, such as a network failure, hides the download button and shows a
        /// message instead. It runs after the first render and whenever TXT_Note is clicked.
        /// </summary>
        private void CheckVersion()
        {
            try
            {
                WebRequest request = WebRequest.Create("http://updates.example/version.ver");
                WebResponse rs = request.GetResponse();

                StreamReader tstr = new StreamReader(rs.GetResponseStream());
                Settings.Default.AvailableVersion = tstr.ReadLine();
                tstr.Close();
                Settings.Default.Save();

                // This is a plain string inequality. For example, "1.4" running against "1.5"
                // available shows the button, and so would any other differing text.
                if (Settings.Default.AvailableVersion != Properties.Resources.Version)
                {
                    TXT_Note.Text = "Version " + Settings.Default.AvailableVersion + " available. Download it via Settings menu.";
                    BTN_GNV.Visibility = Visibility.Visible;
                }
                else
                {
                    TXT_Note.Text = "You're running the latest version of the Application";
                    BTN_GNV.Visibility = Visibility.Hidden;
                }
            }
            catch
            {
                TXT_Note.Text = "Unable to check for new version. Either your internet connection is down or online resource is currently offline. Try again later.";
                BTN_GNV.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Maps a scene-complexity value to a label using half-open ranges: below 100000 Minimal,
        /// 100000–199999 Very low, 200000–349999 Low, 350000–499999 Medium, 500000–749999 High, and
        /// 750000 or more Very high. Example: the CheckButtons default of 200000 fails the first
        /// two tests and returns "Low".
        /// </summary>
        private String complexityText(double value)
        {
            if (value < 100000)
            {
                return "Minimal";
            }
            else
            {
                if ((value >= 100000) && (value < 200000))
                {
                    return "Very low";
                }
                else
                {
                    if ((value >= 200000) && (value < 350000))
                    {
                        return "Low";
                    }
                    else
                    {
                        if ((value >= 350000) && (value < 500000))
                        {
                            return "Medium";
                        }
                        else
                        {
                            if (value >= 500000 && value < 750000)
                            {
                                return "High";
                            }
                            else
                            {
                                return "Very high";
                            }
                        }
                    }
                }
            }
        }

        private void DCTT_ContentRendered(object sender, EventArgs e)
        {
            // Running the check after the first render lets the window appear before the
            // synchronous version request blocks.
            CheckVersion();
        }

        private void DLWC_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // An error or a cancellation shows a message, optionally records the failure, and
            // resets the progress bar. Success records the download and opens the update prompt,
            // whose Yes/No buttons are handled as UpdateCloseYes and UpdateCloseNo.
            if ((e.Error != null) || e.Cancelled)
            {
                MessageBox.Show("There was an error downloading the file.", GlobalVars.APPNAME, MessageBoxButton.OK, MessageBoxImage.Hand);
                if (Settings.Default.ProvideData)
                {
                    AddDownloadToDB("Failed");
                }
                PB_GNV.Fill = new BrushConverter().ConvertFromString(Settings.Default.AccentBackground) as SolidColorBrush;
                return;
            }
            if (Settings.Default.ProvideData)
            {
                AddDownloadToDB("Success");
            }
            UpdateCloseGrid.Visibility = Visibility.Visible;
            TXT_UpdateCloseMessage.Text = "New version downloaded. Do you want to close this and run the latest version?";
            PB_GNV.Fill = new BrushConverter().ConvertFromString(Settings.Default.AccentBackground) as SolidColorBrush;
        }

        private void DLWC_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // The bar width is proportional to the button width. For example, a 200-wide button at
            // 45% gives 200 / 100 * 45 = 90. The button text is replaced by the percentage while
            // the download runs.
            PB_GNV.Width = BTN_GNV.Width / 100 * e.ProgressPercentage;
            BTN_GNV.Text = Convert.ToString(e.ProgressPercentage) + "%";
        }

        /// <summary>
        /// Only the first edit after a save changes anything. It enables Save with normal colours
        /// and makes TT_Save non-hit-testable, which the close and update handlers read as unsaved.
        /// Later calls find Save already enabled and do nothing.
        /// </summary>
        private void enableSaveButton()
        {
            if (BTN_Save.IsEnabled == false)
            {
                BTN_Save.IsEnabled = true;
                BTN_Save.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
                BTN_Save.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
                TT_Save.IsHitTestVisible = false;
            }
        }

        /// <summary>
        /// Applies the theme in two steps and then recolours the window. The theme sets the
        /// background and the two text colours. The shade sets the Main, Hover and ButtonDown
        /// colours: Default picks per-theme values, while Blue, Green and Red override the text
        /// colours and tint the background only for Classic. An unknown theme or shade leaves the
        /// earlier values in place. Example: Classic with Blue gives background "#00000A", main
        /// "#152142" and text "#BDBDBD".
        /// </summary>
        private void InitializeAccent()
        {
            String thisa = Settings.Default.Accent;
            switch (thisa)
            {
                case "Dark":
                    Settings.Default.AccentBackground = "#191919";
                    Settings.Default.AccentText = "#BDBDBD";
                    Settings.Default.AccentTextDown = "#EDEDED";
                    break;

                case "Light":
                    Settings.Default.AccentBackground = "#CFCFCF";
                    Settings.Default.AccentText = "#464646";
                    Settings.Default.AccentTextDown = "#262626";
                    break;

                case "Classic":
                    Settings.Default.AccentBackground = "#000000";
                    Settings.Default.AccentText = "#FFFFFF";
                    Settings.Default.AccentTextDown = "#FF0000";
                    break;

                default:
                    break;
            }

            thisa = Settings.Default.AccentShade;
            switch (thisa)
            {
                case "Default":
                    switch (Settings.Default.Accent)
                    {
                        case "Dark":
                            Settings.Default.AccentMain = "#212121";
                            Settings.Default.AccentHover = "#343434";
                            Settings.Default.AccentButtonDown = "#0E0E0E";
                            break;

                        case "Light":
                            Settings.Default.AccentMain = "#EAEAEA";
                            Settings.Default.AccentHover = "#FAFAFA";
                            Settings.Default.AccentButtonDown = "#A4A4A4";
                            break;

                        case "Classic":
                            Settings.Default.AccentMain = "#FF0000";
                            Settings.Default.AccentHover = "#1D1D1D";
                            Settings.Default.AccentButtonDown = "#0A0A0A";
                            break;
                    }
                    break;

                case "Blue":
                    if (Settings.Default.Accent == "Classic")
                    {
                        Settings.Default.AccentBackground = "#00000A";
                    }
                    Settings.Default.AccentMain = "#152142";
                    Settings.Default.AccentHover = "#1D2A4F";
                    Settings.Default.AccentButtonDown = "#111622";

                    Settings.Default.AccentText = "#BDBDBD";
                    Settings.Default.AccentTextDown = "#EDEDED";
                    break;

                case "Green":
                    if (Settings.Default.Accent == "Classic")
                    {
                        Settings.Default.AccentBackground = "#000A00";
                    }
                    Settings.Default.AccentMain = "#0d380d";
                    Settings.Default.AccentHover = "#1f501f";
                    Settings.Default.AccentButtonDown = "#102110";

                    Settings.Default.AccentText = "#BDBDBD";
                    Settings.Default.AccentTextDown = "#EDEDED";
                    break;

                case "Red":
                    if (Settings.Default.Accent == "Classic")
                    {
                        Settings.Default.AccentBackground = "#0A0000";
                    }
                    Settings.Default.AccentMain = "#520b0b";
                    Settings.Default.AccentHover = "#691313";
                    Settings.Default.AccentButtonDown = "#2f0808";

                    Settings.Default.AccentText = "#BDBDBD";
                    Settings.Default.AccentTextDown = "#EDEDED";
                    break;
            }
            // Each colour string is converted once, and the resulting brushes are shared by every
            // element painted below.
            SolidColorBrush AccentMain = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
            SolidColorBrush AccentHover = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;
            SolidColorBrush AccentText = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
            SolidColorBrush AccentBackground = new BrushConverter().ConvertFromString(Settings.Default.AccentBackground) as SolidColorBrush;
            SolidColorBrush AccentTextDown = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
            SolidColorBrush AccentButtonDown = new BrushConverter().ConvertFromString(Settings.Default.AccentButtonDown) as SolidColorBrush;

            MainGrid.Background = AccentBackground;
            SettingsGrid.Background = AccentBackground;
            AboutGrid.Background = AccentBackground;
            PNWarningGrid.Background = AccentBackground;
            NoticeGrid.Background = AccentBackground;
            SDNoticeGrid.Background = AccentBackground;
            TXT_CloseMessage.Background = AccentBackground;
            TXT_SaveMessage.Background = AccentBackground;
            TXT_UpdateCloseMessage.Background = AccentBackground;

            PB_GNV.Fill = AccentBackground;

            // These loops visit only the direct children of each grid and filter by control type,
            // so nested controls are not recoloured here.
            foreach (object thisc in MainGrid.Children)
            {
                if (thisc is CheckBox)
                {
                    (thisc as CheckBox).Background = AccentText;
                    (thisc as CheckBox).BorderBrush = AccentButtonDown;
                }
            }
            foreach (object thisc in SDNoticeGrid.Children)
            {
                if (thisc is CheckBox)
                {
                    (thisc as CheckBox).Background = AccentText;
                    (thisc as CheckBox).BorderBrush = AccentButtonDown;
                }
            }

            BTN_Notice_Close.Background = AccentMain;
            BTN_SDNotice_Close.Background = AccentMain;
            BTN_CM_No.Background = AccentMain;
            BTN_CM_Yes.Background = AccentMain;
            BTN_SM_No.Background = AccentMain;
            BTN_SM_Yes.Background = AccentMain;
            BTN_CB_No.Background = AccentMain;
            BTN_CB_Yes.Background = AccentMain;
            BTN_OB_No.Background = AccentMain;
            BTN_OB_Yes.Background = AccentMain;
            BTN_SM_Close.Background = AccentMain;
            BTN_UCM_No.Background = AccentMain;
            BTN_UCM_Yes.Background = AccentMain;

            titleBar.Background = AccentMain;
            BTN_Close.Background = AccentMain;
            BTN_Settings.Background = AccentMain;
            BTN_About.Background = AccentMain;
            TXT_PNWarn.Background = AccentMain;
            // DSE.Color takes a Color rather than a brush, so the Color of the main brush is
            // copied into it.
            DSE.Color = AccentMain.Color;

            foreach (object thisc in MainGrid.Children)
            {
                if (thisc is Slider)
                {
                    (thisc as Slider).Background = AccentMain;
                    (thisc as Slider).BorderBrush = AccentMain;
                }
                if (thisc is TextBox)
                {
                    (thisc as TextBox).Background = AccentMain;
                }
            }

            foreach (object thisc in SettingsGrid.Children)
            {
                if (thisc is TextBlock)
                {
                    (thisc as TextBlock).Background = AccentMain;
                }
                if (thisc is TextBox)
                {
                    (thisc as TextBox).Background = AccentMain;
                }
            }

            // A button disabled as applied or saved keeps its pressed background across theme
            // changes; the TT_ hit-test flags record that state.
            if (TT_GeneralTweak.IsHitTestVisible)
            {
                BTN_GeneralTweak.Background = AccentButtonDown;
            }
            else
            {
                BTN_GeneralTweak.Background = AccentMain;
            }

            if (TT_Save.IsHitTestVisible)
            {
                BTN_Save.Background = AccentButtonDown;
            }
            else
            {
                BTN_Save.Background = AccentMain;
            }

            BTN_About_Donate.Background = AccentMain;
            BTN_vsync.Background = AccentMain;
            BTN_Donate.Background = AccentMain;
            BTN_Windowed.Background = AccentMain;
            BTN_ssaoEnabled.Background = AccentMain;

            foreach (object thisc in MainGrid.Children)
            {
                if (thisc is Slider)
                {
                    (thisc as Slider).Foreground = AccentText;
                }
            }
            foreach (object thisc in MainGrid.Children)
            {
                if (thisc is TextBlock)
                {
                    (thisc as TextBlock).Foreground = AccentText;
                }
            }

            foreach (object thisc in SDNoticeGrid.Children)
            {
                if (thisc is TextBlock)
                {
                    (thisc as TextBlock).Foreground = AccentText;
                }
            }

            foreach (object thisc in SettingsGrid.Children)
            {
                if (thisc is TextBlock)
                {
                    (thisc as TextBlock).Foreground = AccentText;
                }
            }

            foreach (object thisc in AboutGrid.Children)
            {
                if (thisc is TextBlock)
                {
                    (thisc as TextBlock).Foreground = AccentText;
                }
            }
            foreach (object thisc in NoticeGrid.Children)
            {
                if (thisc is TextBlock)
                {
                    (thisc as TextBlock).Foreground = AccentText;
                }
            }

            // Text colours follow the same TT_ flags, so disabled buttons keep the pressed text
            // colour.
            if (!TT_GeneralTweak.IsHitTestVisible)
            {
                BTN_GeneralTweak.Foreground = AccentText;
            }
            else
            {
                BTN_GeneralTweak.Foreground = AccentTextDown;
            }

            if (!TT_Save.IsHitTestVisible)
            {
                BTN_Save.Foreground = AccentText;
            }
            else
            {
                BTN_Save.Foreground = AccentTextDown;
            }

            BTN_Donate.Foreground = AccentText;
            BTN_Settings.Foreground = AccentText;
            BTN_Close.Foreground = AccentText;
            BTN_About.Foreground = AccentText;
            TXT_AppTitle.Foreground = AccentText;
            TXT_PN.Foreground = AccentText;
            TXT_LSIP.Foreground = AccentText;
            TXT_LSN.Foreground = AccentText;
            // The status note is drawn in the highlight text colour to stand out from ordinary
            // labels.
            TXT_Note.Foreground = AccentTextDown;
            TXT_PNWarn.Foreground = AccentText;
            TXT_Notice_Body.Foreground = AccentText;

            foreach (object thisc in CloseGrid.Children)
            {
                if (thisc is TextBlock)
                {
                    (thisc as TextBlock).Foreground = AccentText;
                }
            }
            foreach (object thisc in SaveGrid.Children)
            {
                if (thisc is TextBlock)
                {
                    (thisc as TextBlock).Foreground = AccentText;
                }
            }
            foreach (object thisc in UpdateCloseGrid.Children)
            {
                if (thisc is TextBlock)
                {
                    (thisc as TextBlock).Foreground = AccentText;
                }
            }

            // The computed colour strings are saved so the mouse handlers, which read
            // Settings.Default directly, use the new theme.
            Settings.Default.Save();
        }

        /// <summary>
        /// Copies each setting into its control. Each control's Tag stores the array index, so the
        /// ValueChanged and TextChanged handlers can write back by index without searching again.
        /// This runs before isInitDone is set, so the slider and text assignments here do not write
        /// back or enable Save. It finishes with Save in the saved state, shade buttons filtered to
        /// the current theme, and the read-only and data controls matched to the current flags.
        /// </summary>
        private void InitializeButtons()
        {
            // GeneralTweak counts as already applied only when all four values match. Both
            // frames-ahead values must be exactly the string "1", and both profile values must
            // parse to 0 after any decimal point is replaced by a comma.
            int index = Array.IndexOf(Config.propertyTL, "gpu_maxframesahead");
            if (Config.value[index] == "1")
            {
                index = Array.IndexOf(Config.propertyTL, "gpu_detectedframesahead");
                if (Config.value[index] == "1")
                {
                    index = Array.IndexOf(Config.Profile.propertyTL, "mousesmoothing");
                    if (Convert.ToDouble(Config.Profile.value[index].Replace(".", ",")) == 0)
                    {
                        index = Array.IndexOf(Config.Profile.propertyTL, "floatingzonearea");
                        if (Convert.ToDouble(Config.Profile.value[index].Replace(".", ",")) == 0)
                        {
                            BTN_GeneralTweak.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
                            BTN_GeneralTweak.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentButtonDown) as SolidColorBrush;
                            BTN_GeneralTweak.IsEnabled = false;
                            TT_GeneralTweak.IsHitTestVisible = true;
                        }
                    }
                }
            }

            index = Array.IndexOf(Config.propertyTL, "vsync");
            // Tag holds the array index as an int; the handlers read it back with Convert.ToInt16.
            BTN_vsync.Tag = index;
            if (Config.value[index] != "0")
            {
                CB_vsync.IsChecked = true;
                // The check box content shows the raw stored value, for example "1" or "0".
                CB_vsync.Content = Config.value[index];
            }
            else
            {
                CB_vsync.IsChecked = false;
                CB_vsync.Content = Config.value[index];
            }

            index = Array.IndexOf(Config.propertyTL, "windowed");
            BTN_Windowed.Tag = index;
            if (Config.value[index] != "0")
            {
                CB_Windowed.IsChecked = true;
                CB_Windowed.Content = Config.value[index];
            }
            else
            {
                CB_Windowed.IsChecked = false;
                CB_Windowed.Content = Config.value[index];
            }

            index = Array.IndexOf(Config.propertyTL, "ssaoenabled");
            BTN_ssaoEnabled.Tag = index;
            if (Config.value[index] != "0")
            {
                CB_ssaoEnabled.IsChecked = true;
                CB_ssaoEnabled.Content = Config.value[index];
            }
            else
            {
                CB_ssaoEnabled.IsChecked = false;
                CB_ssaoEnabled.Content = Config.value[index];
            }

            index = Array.IndexOf(Config.propertyTL, "hdrprecision");
            SLI_HDR.Tag = index;
            SLI_HDR.Value = Convert.ToDouble(Config.value[index]);
            VAL_HDR.Text = slidertext("hdrprecision", SLI_HDR.Value);

            index = Array.IndexOf(Config.propertyTL, "atoc");
            SLI_AToC.Tag = index;
            SLI_AToC.Value = Convert.ToDouble(Config.value[index]);
            VAL_AToC.Text = slidertext("atoc", SLI_AToC.Value);

            index = Array.IndexOf(Config.propertyTL, "postfx");
            SLI_PFX.Tag = index;
            SLI_PFX.Value = Convert.ToDouble(Config.value[index]);
            VAL_PFX.Text = slidertext("postfx", SLI_PFX.Value);

            index = Array.IndexOf(Config.propertyTL, "fsaa");
            SLI_FSAA.Tag = index;
            SLI_FSAA.Value = Convert.ToDouble(Config.value[index]);
            VAL_FSAA.Text = slidertext("fsaa", SLI_FSAA.Value);

            index = Array.IndexOf(Config.propertyTL, "ppaa");
            SLI_PPAA.Tag = index;
            SLI_PPAA.Value = Convert.ToDouble(Config.value[index]);
            VAL_PPAA.Text = slidertext("ppaa", SLI_PPAA.Value);

            index = Array.IndexOf(Config.propertyTL, "swlayerscount");
            SLI_SWLC.Tag = index;
            SLI_SWLC.Value = Convert.ToDouble(Config.value[index]);
            VAL_SWLC.Text = slidertext("swlayerscount", SLI_SWLC.Value);

            index = Array.IndexOf(Config.Profile.propertyTL, "terraingrid");
            SLI_TG.Tag = index;
            // terrainGrid is stored as a cell-size string and shown as a slider step. For example,
            // "12.5" becomes step 2, which slidertext labels "Medium".
            SLI_TG.Value = terrainGridSliderInit(Config.Profile.value[index]);
            VAL_TG.Text = slidertext("terraingrid", SLI_TG.Value);

            index = Array.IndexOf(Config.Profile.propertyTL, "viewdistance");
            SLI_VD.Tag = index;
            // The view distance label appends " m" to the raw stored string, for example "1600 m".
            VAL_VD.Text = Config.Profile.value[index] + " m";
            SLI_VD.Value = Convert.ToDouble(Config.Profile.value[index]);

            index = Array.IndexOf(Config.Profile.propertyTL, "scenecomplexity");
            SLI_OQ.Tag = index;
            VAL_OQ.Text = complexityText(Convert.ToInt32(Config.Profile.value[index]));
            SLI_OQ.Value = Convert.ToDouble(Config.Profile.value[index]);

            index = Array.IndexOf(Config.Profile.propertyTL, "shadingquality");
            SLI_SGQ.Tag = index;
            VAL_SGQ.Text = slidertext("shadingquality", Convert.ToDouble(Config.Profile.value[index]));
            SLI_SGQ.Value = Convert.ToDouble(Config.Profile.value[index]);

            index = Array.IndexOf(Config.Profile.propertyTL, "shadowquality");
            SLI_SWQ.Tag = index;
            VAL_SWQ.Text = slidertext("shadowquality", Convert.ToDouble(Config.Profile.value[index]));
            SLI_SWQ.Value = Convert.ToDouble(Config.Profile.value[index]);

            index = Array.IndexOf(Config.Profile.propertyTL, "shadowzdistance");
            SLI_SZD.Tag = index;
            SLI_SZD.Value = Convert.ToDouble(Config.Profile.value[index]);
            VAL_SZD.Text = shadowZText(SLI_SZD.Value);

            index = Array.IndexOf(Config.Profile.propertyTL, "anisofilter");
            SLI_AF.Tag = index;
            // The anisotropic filter label is "x" followed by the raw value, so the default "0"
            // shows as "x0".
            VAL_AF.Text = "x" + Config.Profile.value[index];
            SLI_AF.Value = Convert.ToDouble(Config.Profile.value[index]);

            index = Array.IndexOf(Config.Profile.propertyTL, "texquality");
            SLI_TQ.Tag = index;
            SLI_TQ.Value = Convert.ToDouble(Config.Profile.value[index]);
            VAL_TQ.Text = slidertext("texquality", SLI_TQ.Value);

            index = Array.IndexOf(Config.Profile.propertyTL, "texmemory");
            SLI_TM.Tag = index;
            SLI_TM.Value = Convert.ToDouble(Config.Profile.value[index]);
            VAL_TM.Text = slidertext("texmemory", SLI_TM.Value);

            index = Array.IndexOf(Config.Profile.propertyTL, "playername");
            TXT_PN.Tag = index;
            // The quotes stored around the name are removed for editing; TXT_PN_TextChanged adds
            // them back on every change.
            TXT_PN.Text = Config.Profile.value[index].Replace("\"", "");

            index = Array.IndexOf(Config.Profile.propertyTL, "lastmpserver");
            TXT_LSIP.Tag = index;
            TXT_LSIP.Text = Config.Profile.value[index].Replace("\"", "");

            index = Array.IndexOf(Config.Profile.propertyTL, "lastmpservername");
            TXT_LSN.Tag = index;
            TXT_LSN.Text = Config.Profile.value[index].Replace("\"", "");

            // Startup counts as saved: Save is disabled in its pressed colours and TT_Save is
            // hit-testable.
            BTN_Save.IsEnabled = false;
            BTN_Save.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
            BTN_Save.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentButtonDown) as SolidColorBrush;
            TT_Save.IsHitTestVisible = true;

            // Same Tag filter as in BTN_TH_Control_MU, using the stored theme so only the shade
            // buttons of the current theme are visible at start.
            foreach (object thisc in SettingsGrid.Children)
            {
                if (thisc is TextBlock)
                {
                    String tag = Convert.ToString((thisc as TextBlock).Tag);
                    if ((tag.Length > 0) && (tag != null))
                    {
                        if (!tag.Contains(Settings.Default.Accent))
                        {
                            (thisc as TextBlock).Visibility = Visibility.Hidden;
                        }
                        else
                        {
                            (thisc as TextBlock).Visibility = Visibility.Visible;
                        }
                    }
                }
            }

            // BTN_RO is offered only when either read-only flag is set. While the flags stay set,
            // saveconfig sets read-only back on after each write.
            if ((GlobalVars.wascfgRO) || (GlobalVars.wasprfRO))
            {
                BTN_RO.Visibility = Visibility.Visible;
            }
            else
            {
                BTN_RO.Visibility = Visibility.Hidden;
            }

            if (Settings.Default.ProvideData)
            {
                CB_PD.IsChecked = true;
            }
            else
            {
                CB_PD.IsChecked = false;
            }
        }

        /// <summary>
        /// Fetches a remote notice: the first line is a date, the second a title, and the rest the
        /// body. The panel is shown when the date differs from the stored one or when no notice has
        /// been dismissed yet. The date is stored as soon as the notice is shown. Any failure is
        /// swallowed and leaves the panel hidden.
        /// </summary>
        private void InitializeNotice()
        {
            try
            {
                WebRequest request = WebRequest.Create("http://updates.example/notice.ver");
                WebResponse rs = request.GetResponse();
                StreamReader tstr = new StreamReader(rs.GetResponseStream());
                string date = tstr.ReadLine();
                string title = tstr.ReadLine();
                string body = tstr.ReadToEnd();
                tstr.Close();

                // NoticeShown is only ever set to true. After one dismissal, a new notice is
                // therefore shown on the first run after its date changes, and not on later runs
                // whether or not it was dismissed.
                if ((Settings.Default.NoticeDate != date) || (!Settings.Default.NoticeShown))
                {
                    Settings.Default.NoticeDate = date;
                    Settings.Default.Save();
                    TXT_Notice_Date.Text = date;
                    TXT_Notice_Title.Text = title;
                    TXT_Notice_Body.Text = body;
                    NoticeGrid.Visibility = Visibility.Visible;
                }
            }
            catch
            {
            }
        }

        private void InitializeSDNotice()
        {
            // The data notice stays on every start until BTN_SDNC_MouseUp records that it was
            // seen.
            if (!Settings.Default.SDNoticeShown)
            {
                SDNoticeGrid.Visibility = Visibility.Visible;
            }
        }

        private void InitializeToolTips()
        {
            BTN_Close.ToolTip = "Closes the application.";
            BTN_Settings.ToolTip = "Opens/Closes the settings menu.";
            BTN_About.ToolTip = "Opens/Closes the about menu.";

            BTN_GNV.ToolTip = "New version will be downloaded from server to folder where this application is.\nPress here to download it now.";

            string tooltip = "This button disables mouse smoothing, disables aiming deadzone and sets 2 GPU settings to 1." +
                "\nThese are the optimal values for smoother gameplay with less input lag." +
                "\nNote: If this button is grey, it means that these settings are already optimal.";
            // By default WPF shows no tooltip on a disabled element. TT_GeneralTweak carries the
            // same text and becomes hit-testable whenever the button is disabled, so the tooltip
            // stays reachable. TT_Save does the same for BTN_Save.
            TT_GeneralTweak.ToolTip = tooltip;
            BTN_GeneralTweak.ToolTip = tooltip;

            BTN_vsync.ToolTip = "Vsync forces game to sync with the monitor to prevent tearing on screen." +
                "\nDisable Vertical synchronization to slightly improve framerate and decrease input delay.";

            BTN_Windowed.ToolTip = "Windowed mode enables the game being launched in a window.\nThis isn't an optimization tweak, it's just a preferance.";
            BTN_ssaoEnabled.ToolTip = "Screen Space Ambient Occlusion gives depth to indirect shadows around objects and darkens the area around." +
                "\nDisable SSAO to moderately improve framerate." +
                "\nNote: This setting is automatically disabled if post processing is disabled.";

            SLI_HDR.ToolTip = "HDR Precision tweaks color depth and how brightness in scene is calculated." +
                "\nLower this value to slightly improve your framerate.";

            SLI_AToC.ToolTip = "Alpha to Coverage makes edges of trees/grass semi transparent." +
                "\nDisable this to slightly improve framerate." +
                "\nNote: This cannot be enabled if Antialiasing is disabled.";

            SLI_PFX.ToolTip = "Examples of post processing are blur, bloom and other visual finesse." +
                "\nDisable this to significantly increase framerate and better visual game feedback.";

            SLI_FSAA.ToolTip = "Antialiasing removes jagged edges around objects making them look more natural." +
                "\nDisable this to slightly improve framerate." +
                "\nNote: Disabled Antialiasing disables AToC.";

            SLI_PPAA.ToolTip = "Edge smoothing is related to antialiasing and smoothes edges around foliage and textures." +
                "\nDisable this to slightly improve your framerate." +
                "\nNote: First set of 4 values are for FXAA smoothing, other 4 are for SSAA.";

            SLI_SWLC.ToolTip = "Clouds are separate layers apart from the skybox which move according to weather." +
                "\nDisable this to significantly increase your framerate.";

            SLI_TG.ToolTip = "Terrain quality dictates how good terrain LODs behave in distance and how much grass is drawn." +
                "\nDisable this to significantly increase your framerate.";

            SLI_VD.ToolTip = "View distance is distance in which objects will be rendered into the scene." +
                "\nLower this to significantly increase your framerate." +
                "\nNote 1: Lowering this will also mean other players won't be visible to you if they're far." +
                "\nNote 2: While looking through scopes this value is automatically increased by some degree.";

            SLI_OQ.ToolTip = "Object quality/Scene Complexity dictates how much polygons will be rendered into the scene." +
                "\nLower this value to moderately increase framerate." +
                "\nNote 1: Lowering this too much will make even close models be displayed as low-poly versions" +
                "\n        meaning they will look ugly and you won't be able to see through doors/windows properly.";

            SLI_SGQ.ToolTip = "Shading quality tweaks how lighting effects work. Such as reflections, etc." +
                "\nLower this value to moderately increase framerate.";

            SLI_SWQ.ToolTip = "Shadows quality defines how good shadows look like and how far they're rendered." +
                "\nLower this value to significantly increase framerate.";

            SLI_SZD.ToolTip = "Shadow height shows how far away shadows will be rendered." +
                "\nDisable or lower this value to moderately increase framerate." +
                "\nNote: If this is disabled, Shadow Quality should also be disabled, otherwise it has no effect.";

            SLI_AF.ToolTip = "Anisotropic filtering defines how good textures look in distance and at shallow angles." +
                "\nLower this to slightly increase framerate." +
                "\nNote: On most configurations this will not have any effect. You may as well leave it high.";

            SLI_TQ.ToolTip = "Texture detail defines at what resolution will textures be saved into memory." +
                "\nLower this if you have less memory to increase framerate, loading time and prevent stuttering." +
                "\nNote: Apart from memory issue, this also has no effect on framerate.";

            SLI_TM.ToolTip = "Texture memory tells the game how much VRAM do you have." +
                "\nPut this to auto to improve framerate and avoid stuttering." +
                "\nNote: I suggest avoiding other values and just set this always to Auto.";

            TXT_PN.ToolTip = "Customize your in-game name here to your liking." +
                "\nNote: You can set a longer name here than you can in the game's menu.";

            BTN_Donate.ToolTip = "You're not obliged to donate and you can use this application to your liking for as much as you like." +
                "\nBut donations are more than welcome for they will help me a lot in many ways.";

            tooltip = "Click here to save your configuration as you've set it on screen." +
                "\nYou will be asked if you want to create/overwrite your backup." +
                "\nIf this button is gray it means that you haven't changed anything yet.";
            BTN_Save.ToolTip = tooltip;
            TT_Save.ToolTip = tooltip;

            BTN_RO.ToolTip = "One or more of the config files were set to \"Read only\"." +
                "\nThis application will make them writeable for it's purpose but will restore them later." +
                "\nPress here if you want to keep the files writeable after application is closed." +
                "\nDon't change the setting while the app is running manually. It might get FUBAR.";

            BTN_PD.ToolTip = "This button lets you decide whether you want to provide your player name for statistical purposes." +
                "\nDisabling this will have ultimately negative impact on further development of the tool." +
                "\nI, as a developer, ask of you to leave this enabled." +
                "\nIf you really want to disable this, you may.";

            TXT_LSN.ToolTip = "Name of the last server DayZ has recorded you playing on.";
            TXT_LSIP.ToolTip = "IP of the last server DayZ has recorded you playing on.";

            TXT_PNWarn.Text = "You do not have player name configuration setting." +
                "\nBecause it's required to have a name setting; a default name has been placed instead." +
                "\nClick on the Player name text box below and configure your In-game name.";
            TXT_SDN.Text = "For statistical purposes and advancement of this tool you are providing your dayz profile name." +
                "\n\nPurpose of this is to decide whether cloud based saves will be implemented or not and check via application download count." +
                "\nThis is automatically enabled but can be disabled via settings menu but I advise and ask of you to leave it enabled. Thank you!";
        }

        private void MainGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking an empty part of the grid moves focus to a slider, so a focused text box
            // loses focus and TXT_Control_LF restores its colours.
            SLI_HDR.Focus();
        }

        private void PNWarnCheck(bool warn)
        {
            // Only shows the warning; TXT_Control_GF hides it the first time a text box is
            // focused.
            if (warn)
            {
                PNWarningGrid.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Rewrites both files entirely from the arrays, cfg first and then the profile. Each cfg
        /// entry below cfgLines becomes "property=value;", for example "vsync=0;". A profile entry
        /// with goodType false is written back verbatim from line, with null as an empty line; the
        /// others are written as name=value. Read-only is cleared for writing and set again only
        /// when the matching flag was recorded.
        /// </summary>
        private void saveconfig()
        {
            // Save cfg data
            FileInfo cfgfw = new FileInfo(GlobalVars.cfg_path);
            if (cfgfw.IsReadOnly)
            {
                cfgfw.IsReadOnly = false;
            }
            // This StreamWriter constructor truncates the file, so the output is exactly the
            // entries below cfgLines and nothing of the old contents remains.
            TextWriter twcfg = new StreamWriter(GlobalVars.cfg_path);
            for (int i = 0; i < GlobalVars.cfgLines; i++)
            {
                string a = Config.property[i] + '=' + Config.value[i];
                twcfg.WriteLine(a + ";");
            }
            twcfg.Close();
            if (GlobalVars.wascfgRO)
            {
                cfgfw.IsReadOnly = true;
            }

            // Save prf data
            FileInfo prffw = new FileInfo(GlobalVars.prf_path);
            if (prffw.IsReadOnly)
            {
                prffw.IsReadOnly = false;
            }
            // Same truncating write for the profile. Entry order follows the array, so appended
            // defaults come after the loaded lines.
            TextWriter twprf = new StreamWriter(GlobalVars.prf_path);
            for (int i = 0; i < GlobalVars.prfLines; i++)
            {
                if (Config.Profile.goodType[i] == false)
                {
                    twprf.WriteLine(Config.Profile.line[i] ?? "");
                }
                else
                {
                    string a = Config.Profile.property[i] + '=' + Config.Profile.value[i];
                    twprf.WriteLine(a + ";");
                }
            }
            twprf.Close();
            if (GlobalVars.wasprfRO)
            {
                prffw.IsReadOnly = true;
            }
        }

        /// <summary>
        /// Maps the shadow Z distance to a label. Zero or below gives Disabled, then (0,200] Very
        /// low, (200,650] Low, (650,1150] Medium, (1150,1500] High and (1500,2000] Very high.
        /// Anything above 2000 gives "Error". Example: the default 50 gives "Very low".
        /// </summary>
        private String shadowZText(double value)
        {
            if (value <= 0)
            {
                return "Disabled";
            }
            if ((value > 0) && (value <= 200))
            {
                return "Very low";
            }
            if ((value > 200) && (value <= 650))
            {
                return "Low";
            }
            if ((value > 650) && (value <= 1150))
            {
                return "Medium";
            }
            if ((value > 1150) && (value <= 1500))
            {
                return "High";
            }
            if ((value > 1500) && (value <= 2000))
            {
                return "Very high";
            }

            return "Error";
        }

        private void SLI_AF_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (GlobalVars.isInitDone)
            {
                // Reads the index that InitializeButtons stored in Tag; the slider's double is
                // stored as text, for example 4 becomes "4".
                int index = Convert.ToInt16(SLI_AF.Tag);
                Config.Profile.value[index] = Convert.ToString(SLI_AF.Value);
                VAL_AF.Text = "x" + Config.Profile.value[index];
                enableSaveButton();
            }
        }

        /// <summary>
        /// All slider handlers follow this pattern: they skip work until initialisation is done,
        /// refresh the label through slidertext or a similar mapper, store the value as a string at
        /// the tagged index in the cfg or profile array, and enable Save.
        /// </summary>
        private void SLI_AToC_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string thisn = "atoc";
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_AToC.Tag);
                VAL_AToC.Text = slidertext(thisn, SLI_AToC.Value);
                Config.value[index] = Convert.ToString(SLI_AToC.Value);
                enableSaveButton();
            }
        }

        private void SLI_Control_ME(object sender, MouseEventArgs e)
        {
            // Sliders get hover colours on both background and border; leaving restores the main
            // colour.
            Slider thiss = sender as Slider;
            thiss.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;
            thiss.BorderBrush = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;
        }

        private void SLI_Control_ML(object sender, MouseEventArgs e)
        {
            Slider thiss = sender as Slider;
            thiss.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
            thiss.BorderBrush = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
        }

        private void SLI_FSAA_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string thisn = "fsaa";
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_FSAA.Tag);
                VAL_FSAA.Text = slidertext(thisn, SLI_FSAA.Value);
                Config.value[index] = Convert.ToString(SLI_FSAA.Value);
                enableSaveButton();
            }
        }

        private void SLI_HDR_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string thisn = "hdrprecision";
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_HDR.Tag);
                VAL_HDR.Text = slidertext(thisn, SLI_HDR.Value);
                Config.value[index] = Convert.ToString(SLI_HDR.Value);
                enableSaveButton();
            }
        }

        private void SLI_OQ_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_OQ.Tag);
                Config.Profile.value[index] = Convert.ToString(SLI_OQ.Value);
                VAL_OQ.Text = complexityText(SLI_OQ.Value);
                enableSaveButton();
            }
        }

        private void SLI_PFX_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string thisn = "postfx";
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_PFX.Tag);
                VAL_PFX.Text = slidertext(thisn, SLI_PFX.Value);
                Config.value[index] = Convert.ToString(SLI_PFX.Value);
                enableSaveButton();
            }
        }

        private void SLI_PPAA_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string thisn = "ppaa";
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_PPAA.Tag);
                VAL_PPAA.Text = slidertext(thisn, SLI_PPAA.Value);
                Config.value[index] = Convert.ToString(SLI_PPAA.Value);
                enableSaveButton();
            }
        }

        private void SLI_SGQ_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string thisn = "shadingquality";
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_SGQ.Tag);
                VAL_SGQ.Text = slidertext(thisn, SLI_SGQ.Value);
                Config.Profile.value[index] = Convert.ToString(SLI_SGQ.Value);
                enableSaveButton();
            }
        }

        private void SLI_SWLC_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string thisn = "swlayerscount";
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_SWLC.Tag);
                VAL_SWLC.Text = slidertext(thisn, SLI_SWLC.Value);
                Config.value[index] = Convert.ToString(SLI_SWLC.Value);
                enableSaveButton();
            }
        }

        private void SLI_SWQ_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string thisn = "shadowquality";
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_SWQ.Tag);
                VAL_SWQ.Text = slidertext(thisn, SLI_SWQ.Value);
                Config.Profile.value[index] = Convert.ToString(SLI_SWQ.Value);
                enableSaveButton();
            }
        }

        private void SLI_SZD_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_SZD.Tag);
                VAL_SZD.Text = shadowZText(SLI_SZD.Value);
                Config.Profile.value[index] = Convert.ToString(SLI_SZD.Value);
                enableSaveButton();
            }
        }

        private void SLI_TG_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string thisn = "terraingrid";
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_TG.Tag);
                VAL_TG.Text = slidertext(thisn, SLI_TG.Value);
                // The slider step is converted back to the stored cell size, for example step 3
                // becomes "6.25", rather than storing the step number itself.
                Config.Profile.value[index] = terrainGridValue(Convert.ToInt16(SLI_TG.Value));
                enableSaveButton();
            }
        }

        private void SLI_TM_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string thisn = "texmemory";
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_TM.Tag);
                VAL_TM.Text = slidertext(thisn, SLI_TM.Value);
                Config.Profile.value[index] = Convert.ToString(SLI_TM.Value);
                enableSaveButton();
            }
        }

        private void SLI_TQ_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            string thisn = "texquality";
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_TQ.Tag);
                VAL_TQ.Text = slidertext(thisn, SLI_TQ.Value);
                Config.Profile.value[index] = Convert.ToString(SLI_TQ.Value);
                enableSaveButton();
            }
        }

        private void SLI_VD_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(SLI_VD.Tag);
                Config.Profile.value[index] = Convert.ToString(SLI_VD.Value);
                // When the profile also has preferredobjectviewdistance, it is kept 200 below the
                // view distance, for example 1600 gives 1400. CheckButtons does not add that
                // entry, so it is updated only when the file already has it.
                int pindex = Array.IndexOf(Config.Profile.propertyTL, "preferredobjectviewdistance");
                if (pindex >= 0)
                {
                    Config.Profile.value[pindex] = Convert.ToString(SLI_VD.Value - 200);
                }
                VAL_VD.Text = Config.Profile.value[index] + " m";
                enableSaveButton();
            }
        }

        /// <summary>
        /// Rounds the slider value with Convert.ToInt32, which rounds halves to even (2.5 becomes
        /// 2), then looks the integer up in a per-setting table. An unknown name or a value outside
        /// its table yields "Error". Example: hdrprecision 8 gives "Low", 9 gives "Medium" and 17
        /// gives "High".
        /// </summary>
        private String slidertext(string name, double num)
        {
            String retu;
            int val = Convert.ToInt32(num);
            switch (name)
            {
                case "hdrprecision":
                    switch (val)
                    {
                        case 0:
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            retu = "Low"; break;

                        case 9:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                            retu = "Medium"; break;

                        case 17:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                        case 25:
                        case 26:
                        case 27:
                        case 28:
                        case 29:
                        case 30:
                        case 31:
                        case 32:
                            retu = "High"; break;

                        default: retu = "Error"; break;
                    }
                    break;

                case "atoc":
                    switch (val)
                    {
                        case 0: retu = "Disabled"; break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                        case 9: retu = "Very low"; break;
                        case 10: retu = "Low"; break;
                        case 11: retu = "Medium"; break;
                        case 12: retu = "Low"; break;
                        case 13: retu = "Medium"; break;
                        case 14: retu = "High"; break;
                        case 15: retu = "Very high"; break;
                        default: retu = "Error"; break;
                    }
                    break;

                case "postfx":
                    switch (val)
                    {
                        case 0: retu = "Disabled"; break;
                        case 1: retu = "Very low"; break;
                        case 2: retu = "Low"; break;
                        case 3: retu = "Medium"; break;
                        case 4: retu = "High"; break;
                        case 5: retu = "Very high"; break;
                        default: retu = "Error"; break;
                    }
                    break;

                case "fsaa":
                    switch (val)
                    {
                        case 0: retu = "Disabled"; break;
                        case 1: retu = "Low"; break;
                        case 2: retu = "Medium"; break;
                        case 3: retu = "High"; break;
                        case 4: retu = "Very high"; break;
                        default: retu = "Error"; break;
                    }
                    break;

                // PPAA has two runs of four values that share labels: 1–4 and 5–8 both go from Low
                // to Very high, so 6 and 2 both read "Medium".
                case "ppaa":
                    switch (val)
                    {
                        case 0: retu = "Disabled"; break;
                        case 1: case 5: retu = "Low"; break;
                        case 2: case 6: retu = "Medium"; break;
                        case 3: case 7: retu = "High"; break;
                        case 4: case 8: retu = "Very high"; break;
                        default: retu = "Error"; break;
                    }
                    break;

                // Only exact steps have labels here; a value between steps, such as 80, falls to
                // "Error".
                case "swlayerscount":
                    switch (val)
                    {
                        case 0: retu = "Disabled"; break;
                        case 16: retu = "Minimal"; break;
                        case 32: retu = "Very low"; break;
                        case 48: retu = "Low"; break;
                        case 64: retu = "Medium"; break;
                        case 96: retu = "High"; break;
                        case 128: retu = "Very high"; break;
                        default: retu = "Error"; break;
                    }
                    break;

                case "terraingrid":
                    switch (val)
                    {
                        case 0: retu = "Very low"; break;
                        case 1: retu = "Low"; break;
                        case 2: retu = "Medium"; break;
                        case 3: retu = "High"; break;
                        case 4: retu = "Very high"; break;
                        default: retu = "Error"; break;
                    }
                    break;

                // Only 0, 1, 2, 4 and 8 are labelled, so 3 gives "Error".
                case "shadingquality":
                    switch (val)
                    {
                        case 0: retu = "Very low"; break;
                        case 1: retu = "Low"; break;
                        case 2: retu = "Medium"; break;
                        case 4: retu = "High"; break;
                        case 8: retu = "Very high"; break;
                        default: retu = "Error"; break;
                    }
                    break;

                case "shadowquality":
                    switch (val)
                    {
                        case 0: retu = "Disabled"; break;
                        case 1: retu = "Very low"; break;
                        case 2: retu = "Low"; break;
                        case 3: retu = "Medium"; break;
                        case 4: retu = "High"; break;
                        case 5: retu = "Very high"; break;
                        default: retu = "Error"; break;
                    }
                    break;

                case "texquality":
                    switch (val)
                    {
                        case 0: retu = "Very low"; break;
                        case 1: retu = "Low"; break;
                        case 2: retu = "Medium"; break;
                        case 3: retu = "High"; break;
                        case 4: retu = "Very high"; break;
                        default: retu = "Error"; break;
                    }
                    break;

                // The last step is labelled Auto rather than a size.
                case "texmemory":
                    switch (val)
                    {
                        case 0: retu = "256MB"; break;
                        case 1: retu = "512MB"; break;
                        case 2: retu = "1GB"; break;
                        case 3: retu = "2GB"; break;
                        case 4: retu = "Auto"; break;
                        default: retu = "Error"; break;
                    }
                    break;

                default: retu = "Error"; break;
            }
            return retu;
        }

        /// <summary>
        /// Maps a stored terrain cell size to a slider step by exact string match; each step halves
        /// the cell size. Any other text, including a differently formatted number such as "12.50",
        /// falls back to step 2. terrainGridValue is the inverse, so the five listed strings
        /// round-trip unchanged.
        /// </summary>
        private double terrainGridSliderInit(String value)
        {
            switch (value)
            {
                case "50": return 0;
                case "25": return 1;
                case "12.5": return 2;
                case "6.25": return 3;
                case "3.125": return 4;
                default: return 2;
            }
        }

        /// <summary>
        /// Returns "0" for any step outside 0–4.
        /// </summary>
        private String terrainGridValue(int value)
        {
            switch (value)
            {
                case 0: return "50";
                case 1: return "25";
                case 2: return "12.5";
                case 3: return "6.25";
                case 4: return "3.125";
                default: return "0";
            }
        }

        private void TXT_Control_GF(object sender, RoutedEventArgs e)
        {
            // A focused text box gets the pressed colours. The first focus also clears the
            // player-name warning flag and hides its panel.
            TextBox thist = sender as TextBox;
            thist.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentTextDown) as SolidColorBrush;
            thist.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentButtonDown) as SolidColorBrush;

            if (GlobalVars.ShouldPNWarn)
            {
                GlobalVars.ShouldPNWarn = false;
                PNWarningGrid.Visibility = Visibility.Hidden;
            }
        }

        private void TXT_Control_LF(object sender, RoutedEventArgs e)
        {
            TextBox thist = sender as TextBox;
            // The normal colours are restored on focus loss only for enabled boxes.
            if (thist.IsEnabled)
            {
                thist.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
                thist.Foreground = new BrushConverter().ConvertFromString(Settings.Default.AccentText) as SolidColorBrush;
            }
        }

        private void TXT_Control_ME(object sender, MouseEventArgs e)
        {
            TextBox thist = sender as TextBox;
            thist.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentHover) as SolidColorBrush;
        }

        private void TXT_Control_ML(object sender, MouseEventArgs e)
        {
            TextBox thist = sender as TextBox;
            // Leaving with the mouse keeps the focus colours while the box still has keyboard
            // focus.
            if (!thist.IsFocused)
            {
                thist.Background = new BrushConverter().ConvertFromString(Settings.Default.AccentMain) as SolidColorBrush;
            }
        }

        private void TXT_Note_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the status note repeats the version check on demand.
            TXT_Note.Text = "Checking for new version. . .";
            CheckVersion();
        }

        private void TXT_PN_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Before initialisation the assignment in InitializeButtons is ignored, so loading the
            // name does not mark the state unsaved. Afterwards, each change stores the text
            // wrapped in quotes at the tagged playername index. The same TXT_PN text is what the
            // AddXToDB methods send.
            if (GlobalVars.isInitDone)
            {
                int index = Convert.ToInt16(TXT_PN.Tag);
                Config.Profile.value[index] = '\"' + TXT_PN.Text + '\"';
                enableSaveButton();
            }
        }

        #endregion Methods
    }
}
