/*
 * Shows today's date on the Persian calendar and the current time, and a DispatcherTimer refreshes
 * them every second. On each tick it also checks the Connection and switches between the login
 * controls and a panel of usage and remaining allowance. Connect and Disconnect copy the entered
 * credentials into the shared Connection and Api objects. Allowances fetched from Api are cached
 * in fields until a successful disconnect clears them. A tray NotifyIcon brings the window back
 * after it is minimised and hidden. On close, the account is written to application settings with
 * the password encrypted per Windows user, and WindowLoad reads it back.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows;

namespace ElbeVan
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {

        /// <summary>
        /// Holds the clock that both the date and time labels read, so they show the same moment;
        /// each timer tick updates it.
        /// </summary>
        private DateTime _now = DateTime.Now;
        string _userName;
        string _passWord;
        /// <summary>
        /// Holds allowance text cached from Api. Null or empty means not yet known, "U" means
        /// unlimited, and any other value is parsed as a number in UpdateConnectionTime.
        /// </summary>
        string _allowedTime;
        string _allowedTraffic;

        /// <summary>
        /// Connect, Disconnect and the timer tick all use these two instances, and each of those
        /// paths sets their credentials before using them.
        /// </summary>
        readonly Connection _conn = new Connection();
        readonly Api _api = new Api();
        readonly System.Windows.Forms.NotifyIcon _notifyIcon;
        double _usedTraffic;
        TimeSpan _usedTime;

        public MainWindow()
        {
            InitializeComponent();
            
            // The tray icon is visible from construction onward and is hidden again only in
            // Window_Closed.
            _notifyIcon = new System.Windows.Forms.NotifyIcon
            {
                Icon = Properties.Resources.app_icon,
                Visible = true
            };
            // Both handlers undo what MiniWindows does: they show the window, restore it and put
            // it back in the taskbar.
            _notifyIcon.DoubleClick += delegate
            {
                Show();
                WindowState = WindowState.Normal;
                ShowInTaskbar = true;
            };
            _notifyIcon.Click += delegate
            {
                Show();
                WindowState = WindowState.Normal;
                ShowInTaskbar = true;
            };

        }

        private void WindowLoad(object sender, RoutedEventArgs e)
        {
            todayDate.Content = PersianDate();
            todayTime.Content = _now.ToString("H:mm");
            
            // The password field never receives the real password; the decrypted value is kept
            // only in _passWord.
            if (Properties.Settings.Default.saveAccount)
            {
                saveAccount.IsChecked = true;
                _userName = Properties.Settings.Default.Username;
                username.Text = _userName;
                _passWord = UnprotectPassword(Properties.Settings.Default.Passwd);
                // The field shows ten zeros instead of the saved password; while a saved account
                // is loaded, Connect treats exactly this text as "keep the stored password".
                passwd.Password = "0000000000";
            }
            
            // The first tick comes one second after load, so until then the panels keep the
            // visibility set in the XAML.
            var timerSecond = new DispatcherTimer();
            timerSecond.Tick += TimerSecond_Tick; // Everytime timer ticks, TimerSecond_Tick will be called
            timerSecond.Interval = new TimeSpan(0, 0, 1); //Timer runs every Sec
            timerSecond.Start(); //Timer Starts
        }

        private void TimerSecond_Tick(object sender, EventArgs e)
        {
            _now = DateTime.Now;
            todayDate.Content = PersianDate();
            todayTime.Content = _now.ToString("H:mm");

            UpdateConnectionTime();
        }

        private void UpdateConnectionTime()
        {
            // This runs every second and sets the visibility of every control each time, so a
            // connection made or lost outside Connect and Disconnect still shows up here.
            if (_conn.isConnected())
            {
                usernameGrid.Visibility = Visibility.Hidden;
                passwordGrid.Visibility = Visibility.Hidden;
                connectBtn.Visibility = Visibility.Hidden;
                saveAccount.Visibility = Visibility.Hidden;
                disconnectBtn.Visibility = Visibility.Visible;
                TrafficDetails.Visibility = Visibility.Visible;
                connectionTimeDetails.Visibility = Visibility.Visible;
                conectionTime.Content = Strings.ConnectedStatus;
                _usedTime = _conn.usedTime();
                _usedTraffic = _conn.usedTraffic();
                usedTraffic.Content = _usedTraffic.ToString("0.##") + " MB";
                usedTime.Content = TimeText(_usedTime);

                // Allowances are fetched here only while the cache is empty and credentials are
                // known, for example when a saved account finds a connection already up. If Api
                // returns nothing, the fetch is retried on the next tick.
                if (string.IsNullOrEmpty(_allowedTraffic) && !string.IsNullOrEmpty(_userName) &&
                    !string.IsNullOrEmpty(_passWord))
                {
                    _api.Username = _userName;
                    _api.Password = _passWord;

                    _allowedTraffic = _api.AllowedTraffic();
                    _allowedTime = _api.AllowedTime;
                }

                if (string.IsNullOrEmpty(_allowedTraffic))
                {
                    remainingTraffic.Content = Strings.Unknown;
                }
                else if (_allowedTraffic == "U")
                {
                    remainingTraffic.Content = Strings.Unlimited;
                }
                else
                {
                    // Allowance and usage are both in MB, e.g. allowed "500" with 123.456 used
                    // shows "376.54 MB".
                    remainingTraffic.Content = (double.Parse(_allowedTraffic) - _usedTraffic).ToString("0.##") + " MB";
                }

                if (string.IsNullOrEmpty(_allowedTime))
                {
                    remainingTime.Content = Strings.Unknown;
                }
                else if (_allowedTime == "U")
                {
                    remainingTime.Content = Strings.Unlimited;
                }
                else
                {
                    // The allowance is in seconds, e.g. "7200" with 0:30:00 used leaves 1:30:00.
                    var allowedTimeSpan = TimeSpan.FromSeconds(int.Parse(_allowedTime)) - _usedTime;
                    remainingTime.Content = TimeText(allowedTimeSpan);
                }
            }
            else
            {
                usernameGrid.Visibility = Visibility.Visible;
                passwordGrid.Visibility = Visibility.Visible;
                connectBtn.Visibility = Visibility.Visible;
                saveAccount.Visibility = Visibility.Visible;
                disconnectBtn.Visibility = Visibility.Hidden;
                TrafficDetails.Visibility = Visibility.Hidden;
                connectionTimeDetails.Visibility = Visibility.Hidden;
                conectionTime.Content = Strings.DisconnectedStatus;
            }
        }
        
        // Whole hours, then minutes and seconds with two digits, e.g. 100 hours shows 100:00:00.
        private static string TimeText(TimeSpan time)
        {
            // The hours come from TotalHours and are truncated, so they do not wrap at 24 the way
            // a plain format string would.
            return (int)time.TotalHours + ":" + time.ToString(@"mm\:ss");
        }

        private string PersianDate()
        {
            // PersianCalendar numbers months from 1 to 12, so the month name is looked up at
            // GetMonth minus one.
            var persianMonth = new[]
            {
                Strings.PMonth1, Strings.PMonth2, Strings.PMonth3, Strings.PMonth4,
                Strings.PMonth5, Strings.PMonth6, Strings.PMonth7, Strings.PMonth8,
                Strings.PMonth9, Strings.PMonth10, Strings.PMonth11, Strings.PMonth12
            };

            var pc = new PersianCalendar();
            return Strings.TodayLb + " " + pc.GetDayOfMonth(_now) + " " + persianMonth[pc.GetMonth(_now) - 1] + " " + pc.GetYear(_now);
        }

        private void ConnectBtn_click(object sender, RoutedEventArgs e)
        {
            Connect();
        }

        private void Connect()
        {
            conectionTime.Content = "در حال اتصال";
            // The username is always read again from the text box, so edits made after loading a
            // saved account take effect.
            _userName = username.Text;
            // Only keep the remembered password when a saved account was loaded and the field
            // still holds the placeholder set in WindowLoad.
            if (passwd.Password != "0000000000" || !Properties.Settings.Default.saveAccount)
                _passWord = passwd.Password;
            conectionTime.Content = Strings.ConnectingStatus;
            _conn.Username = _userName;
            _conn.Password = _passWord;

            _api.Username = _userName;
            _api.Password = _passWord;
            // On success the panel switches at once and the allowances are fetched, rather than
            // waiting for the next tick.
            if (_conn.Connect())
            {
                usernameGrid.Visibility = Visibility.Hidden;
                passwordGrid.Visibility = Visibility.Hidden;
                connectBtn.Visibility = Visibility.Hidden;
                saveAccount.Visibility = Visibility.Hidden;
                disconnectBtn.Visibility = Visibility.Visible;
                TrafficDetails.Visibility = Visibility.Visible;
                connectionTimeDetails.Visibility = Visibility.Visible;
                conectionTime.Content = Strings.ConnectedStatus;
                _allowedTraffic = _api.AllowedTraffic();
                _allowedTime = _api.AllowedTime;

            }
            // The result message is read whether or not the connection succeeded. When it equals
            // "691", the log shows Api's last error instead of the message itself.
            var connectMessage = _conn.connectResult();
            if (connectMessage == "691")
            {
                logPanel.Text = _api.LastError();
            }
            else
            {
                logPanel.Text = connectMessage;
            }
        }

        private void DisconnectBtn_click(object sender, EventArgs e)
        {
            Disconnect();
        }

        private void Disconnect()
        {
            // The credentials are set again here because CloseBtn_Click can call Disconnect
            // without Connect having run in this session.
            _conn.Username = _userName;
            _conn.Password = _passWord;

            // If disconnecting fails, the buttons stay as they are and the cached allowances are
            // kept; the next tick brings the panels in line with the real state.
            if (_conn.disconnect())
            {
                connectBtn.Visibility = Visibility.Visible;
                disconnectBtn.Visibility = Visibility.Hidden;
                _allowedTraffic = null;
                _allowedTime = null;
            }

            logPanel.Text = _conn.disconnectResult();
        }

        private void MiniBtn_Click(object sender, RoutedEventArgs e)
        {
            MiniWindows();
        }

        private void MiniWindows()
        {
            // With the window hidden and removed from the taskbar, the tray icon is the only way
            // to bring it back.
            WindowState = WindowState.Minimized;
            Hide();
            _notifyIcon.Visible = true;
            ShowInTaskbar = false;
        }

        private void MoveForm(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, so other buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            // Disconnecting before Close means Window_Closed runs after the connection has been
            // ended.
            Disconnect();
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            _notifyIcon.Visible = false;
            // IsChecked is a nullable bool, so only an explicit true counts as checked.
            if (saveAccount.IsChecked == true)
            {
                // The password saved is the one Connect last used, or the one loaded at startup if
                // the placeholder was kept.
                Properties.Settings.Default.Passwd = ProtectPassword(_passWord);
                Properties.Settings.Default.Username = _userName;
                Properties.Settings.Default.saveAccount = true;
            }
            else
            {
                Properties.Settings.Default.Passwd = "";
                Properties.Settings.Default.Username = "";
                Properties.Settings.Default.saveAccount = false;
            }
            // Without Save, the values set above would be lost when the application exits.
            Properties.Settings.Default.Save();
        }

        private static string ProtectPassword(string password)
        {
            // Null or empty values are returned unchanged, which matches the same check in
            // UnprotectPassword.
            if (string.IsNullOrEmpty(password))
                return password;
            // The CurrentUser scope means only the same Windows account can decrypt the value. The
            // result is stored as Base64 because the setting is a string.
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        private static string UnprotectPassword(string stored)
        {
            if (string.IsNullOrEmpty(stored))
                return stored;
            // A stored value that is not valid Base64, or that cannot be decrypted for this user,
            // is returned unchanged and used as the password.
            try
            {
                var data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored;
            }
            catch (CryptographicException)
            {
                return stored;
            }
        }

       

        private void LoginByEnter(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the field follows the same Connect path as the button.
            if (e.Key == Key.Return)
            {
                Connect();
            }
        }
    }
}
