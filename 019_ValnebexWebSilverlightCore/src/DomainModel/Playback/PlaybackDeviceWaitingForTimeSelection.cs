/*
 * Holds the state of a playback device that waits for the user to pick a time. It stores a name, a
 * source device, an attached microphone and the selected time. Every setter raises a change
 * notification, so the UI bound through the named data template stays current. Setting the source
 * device also sets IsSourceDeviceLive, which is true only when the source is a LiveDevice.
 */
namespace Valnebex.Web.Silverlight.Core.DomainModel.Playback
{
  using global::System;

  using global::System.ComponentModel;
  using global::System.Windows.Controls;

  using Valnebex.Web.Silverlight.Core.Controls;
  using Valnebex.Web.Silverlight.Core.Presentation;

  [DataTemplate("PlaybackTimeSelectionDataTemplate")]
  public class PlaybackDeviceWaitingForTimeSelection: NotifyPropertyChangedBase
  {
    private string _txName = string.Empty;

    public string TxName
    {
      get
      {
        return _txName;
      }

      set
      {
        _txName = value;
        OnPropertyChanged("TxName");
      }
    }

    private object _sourceDevice = default(object);
    /// <summary>
    /// Recomputes IsSourceDeviceLive on each set; the SourceDevice notification is raised before
    /// the flag changes, so listeners see the old flag during it.
    /// </summary>
    public object SourceDevice
    {
      get { return _sourceDevice; }
      set
      {
        _sourceDevice = value;
        OnPropertyChanged("SourceDevice");

        // A null source or any type other than LiveDevice gives false.
        if(_sourceDevice is LiveTree.LiveDevice)
        {
          IsSourceDeviceLive = true;
        }
        else
        {
          IsSourceDeviceLive = false;
        }
      }

    }

    /// <summary>
    /// Starts true before any source is set, even though setting a null source would make it false.
    /// </summary>
    private bool _isSourceDeviceLive = true;
    public bool IsSourceDeviceLive
    {
      get { return _isSourceDeviceLive; }
      set
      {
        _isSourceDeviceLive = value;
        OnPropertyChanged("IsSourceDeviceLive");
      }
    }

    private object _attachedMicrophone = default(object);
    public object AttachedMicrophone
    {
      get { return _attachedMicrophone; }
      set
      {
        _attachedMicrophone = value;
        OnPropertyChanged("AttachedMicrophone");
      }
    }

    /// <summary>
    /// Stays null until a time is set.
    /// </summary>
    private DateTime? _selectedTime = null;
    public DateTime? SelectedTime
    {
      get { return _selectedTime; }
      set
      {
        _selectedTime = value;
        OnPropertyChanged("SelectedTime");
      }
    }
  }
}
