/*
 * Base for the view models. SetProperty raises PropertyChanged only when a value actually changes.
 * IsBusy is the flag the loading commands check to refuse overlapping loads, and BuyTicketCommand
 * opens the ticket link through the platform.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Norraro.Services;
using Xamarin.Forms;

namespace Norraro.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        public Command BuyTicketCommand { get; }

        public BaseViewModel()
        {
            BuyTicketCommand = new Command(() =>
            {
                try
                {
                    // A null or malformed BuyTicket address makes the Uri constructor throw, and
                    // the empty catch turns the tap into a no-op.
                    Device.OpenUri(new Uri(LinksDataStore.Instance.BuyTicket));
                }
                catch { }
            });
        }

        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName]string propertyName = "",
            Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            // onChanged runs after the field is set and before this property's own event, so
            // dependent notifications see the new value.
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            var changed = PropertyChanged;
            if (changed == null)
                return;
            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
