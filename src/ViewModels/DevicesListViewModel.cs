/*
 * Loads the device list from the resource path given to Tools.GenericDeSerializeList and publishes
 * the selected device to other view models through SelectedDeviceMessage. A message is sent
 * whenever SelectedDeviceIndex changes, and once more when the hosting control's load command
 * runs, so the initial selection also reaches listeners.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using TrendDurationCalculator.Message;
using TrendDurationCalculator.Models;

namespace TrendDurationCalculator.ViewModels
{
    public class DevicesListViewModel : ViewModelBase
    {
        public RelayCommand UserControlLoaded { get; private set; }
        /// <summary>
        /// The lower-case property is the backing store; the capitalized one adds change
        /// notification and skips equal assignments.
        /// </summary>
        public ObservableCollection<Device> devicesList { get; set; }
        public ObservableCollection<Device> DevicesList
        {
            get
            {
                return devicesList;
            }
            set 
            {
                if (devicesList == value)
                    return;
                devicesList = value;
                RaisePropertyChanged("DevicesList");
            }
        }

        /// <summary>
        /// Defaults to 0, so the load command publishes the first device in the list.
        /// </summary>
        public int selectedDeviceIndex { get; set; }
        public int SelectedDeviceIndex
        {
            get
            {
                return selectedDeviceIndex;
            }
            set
            {
                if (selectedDeviceIndex == value)
                    return;
                selectedDeviceIndex = value;
                RaisePropertyChanged("SelectedDeviceIndex");
                // Sent after the change notification, carrying the device at the new index.
                Messenger.Default.Send(new SelectedDeviceMessage { device = DevicesList[SelectedDeviceIndex] });
            }
        }

        public DevicesListViewModel()
        {
            DevicesList = new ObservableCollection<Device>(Tools.Tools.GenericDeSerializeList<Device>("TrendDurationCalculator.Resources.DevicesParameters.xml"));
            UserControlLoaded = new RelayCommand(UserControlLoaded_Command);
        }

        public void UserControlLoaded_Command()
        {
            // Republishes the current selection, because loading the control changes no index and
            // so sends nothing by itself.
            Messenger.Default.Send(new SelectedDeviceMessage { device = DevicesList[SelectedDeviceIndex] });
        }    
    }
}
