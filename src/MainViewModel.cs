/*
 * Shared view model behind App.ViewModel. It owns the observable Items collection that MainPage
 * fills with the 64 board squares, so additions and clears reach the bound list box. LoadData only
 * sets IsDataLoaded to true, and MainPage checks that flag before calling it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace _8Queen
{
    public class MainViewModel : INotifyPropertyChanged
    {
        public MainViewModel()
        {
            this.Items = new ObservableCollection<ItemViewModel>();

        }
        public ObservableCollection<ItemViewModel> Items { get; private set; }
        private string _sampleProperty = "Sample Runtime Property Value";
        public string SampleProperty
        {
            get
            {
                return _sampleProperty;
            }
            set
            {
                // PropertyChanged fires only when the value really changes.
                if (value != _sampleProperty)
                {
                    _sampleProperty = value;
                    NotifyPropertyChanged("SampleProperty");
                }
            }
        }
        public bool IsDataLoaded
        {
            get;
            private set;
        }
        public void LoadData()
        {
            this.IsDataLoaded = true;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
