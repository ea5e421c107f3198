/*
 * Runs a login screen whose XAML binds to the page itself. Saved credentials prefill the fields
 * when remember-me is on. Tapping login shows a spinner and awaits authentication through the
 * shared client. On success it may store the credentials in Settings and then opens DatePage; on
 * failure it shows an error.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelreRia.Helpers;

namespace WelreRia.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class LoginPage : ContentPage
  {
    readonly MisClient _client;
    string _error;

    bool _showSpinner;

    public LoginPage()
    {
      _client = MisClient.GetInstance();
      // Set before InitializeComponent so the XAML bindings resolve against these properties.
      BindingContext = this;
      if (Settings.RememberMe)
      {
        Username = Settings.Username;
        Password = Settings.Password;
      }

      ShowSpinner = false;
      InitializeComponent();
    }

    public bool ShowSpinner
    {
      get { return _showSpinner; }
      set
      {
        _showSpinner = value;
        OnPropertyChanged("ShowSpinner");
        // EnableLogin has no setter and is derived from _showSpinner, so its change must be raised
        // here or the button's enabled state goes stale.
        OnPropertyChanged("EnableLogin");
      }
    }

    public bool EnableLogin
    {
      get { return !_showSpinner; }
    }

    public string Username { get; set; }

    public string Error
    {
      get { return _error; }
      set
      {
        _error = value;
        OnPropertyChanged("Error");
      }
    }

    public string Password { get; set; }
    /// <summary>
    /// Reads and writes Settings directly and raises no change notification.
    /// </summary>
    public bool RememberMe
    {
      get
      {
        return Settings.RememberMe;
      }
      set
      {
        Settings.RememberMe = value;
      }
    }

    void LoginButton_OnClicked(object sender, EventArgs e)
    {
      ShowSpinner = true;
      Error = "";
      // ExecuteLogin is async void and not awaited, so the handler returns at once while the
      // spinner stays on until the login finishes.
      ExecuteLogin();
    }

    async void ExecuteLogin()
    {
      if (await _client.Auth(Username, Password))
      {
        // Credentials are persisted only after a successful login, and only when remember-me is
        // set.
        if (Settings.RememberMe)
        {
          Settings.Username = Username;
          Settings.Password = Password;
        }

        Navigation.PushAsync(new DatePage());
      }
      else
      {
        Error = "Login failed! Username or Password wrong";
      }

      // Reached on both outcomes; PushAsync is not awaited, so the spinner clears as soon as
      // navigation starts.
      ShowSpinner = false;
    }
  }
}
