namespace Norraro.ViewModels
{
    public class ProgramViewModel : BaseViewModel
    {
        bool isLoading;

        /// <summary>
        /// Set by the page while the web view loads a page: the spinner shows in its place.
        /// </summary>
        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                SetProperty(ref isLoading, value, onChanged: () =>
                {
                    OnPropertyChanged(nameof(LoadingVisible));
                    OnPropertyChanged(nameof(WebViewVisible));
                });
            }
        }

        public bool LoadingVisible => IsLoading;
        public bool WebViewVisible => !IsLoading;
    }
}
