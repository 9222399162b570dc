/*
 * Holds one board square for data binding: an int type and an image file name, each of which
 * raises PropertyChanged only when set to a different value, so bound views redraw a square only
 * when it really changes.
 */
using System;
using System.ComponentModel;

namespace _8Queen
{
    public class ItemViewModel : INotifyPropertyChanged
    {
        private int _type;
        public int type
        {
            get
            {
                return _type;
            }
            set
            {
                if (value != _type)
                {
                    _type = value;
                    NotifyPropertyChanged("type");
                }
            }
        }



        private string _image;
        public string image
        {
            get
            {
                return _image;
            }
            set
            {
                if (value != _image)
                {
                    _image = value;
                    NotifyPropertyChanged("image");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            // Copying the delegate to a local first means a handler removed after the null check
            // cannot make the call throw.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }


    }
}
