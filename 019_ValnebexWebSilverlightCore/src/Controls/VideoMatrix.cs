using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Streams;

namespace Valnebex.Web.Silverlight.Core.Controls
{
    /// <summary>
    /// The grid of videos ("_videoMatrix"): each item is a device (live camera or microphone, playback
    /// camera or group, or a device waiting for its playback time) shown in a VideoMatrixItem. Adding
    /// an item starts its stream, removing it stops the stream.
    /// </summary>
    public class VideoMatrix : ItemsControl
    {
        /// <summary>
        /// The quality that live cameras are started with.
        /// </summary>
        public const ulong LiveVideoQuality = 0;

        public static readonly DependencyProperty SizeProperty =
            DependencyProperty.Register("Size", typeof(int), typeof(VideoMatrix), new PropertyMetadata(1, OnSizeChanged));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(VideoMatrix), new PropertyMetadata(null, OnSelectedItemChanged));

        /// <summary>
        /// How many videos the matrix shows: 1, 4, 6, 9 or 16.
        /// </summary>
        public int Size
        {
            get { return (int)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        /// <summary>
        /// The size before the last change, to go back from the single view.
        /// </summary>
        public int PreviousSize { get; private set; }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        public bool IsItemActive(object item)
        {
            return Items.Contains(item);
        }

        public int FindIndexForItem(object item)
        {
            return Items.IndexOf(item);
        }

        /// <summary>
        /// The shown item equal to the given one (same device Uri, or same name and site).
        /// </summary>
        public object FindMatchingItem(object item)
        {
            foreach (object shown in Items)
            {
                if (shown.Equals(item))
                {
                    return shown;
                }
            }
            return null;
        }

        public void AddItem(object item)
        {
            if (item == null || IsItemActive(item))
            {
                return;
            }
            Items.Add(item);
            ActivateStream(item);
        }

        /// <summary>
        /// Shows the item in the place of the one at the index, whose stream stops.
        /// </summary>
        public void AddItem(object item, int nIndex)
        {
            if (nIndex < 0 || nIndex >= Items.Count)
            {
                AddItem(item);
                return;
            }
            object previous = Items[nIndex];
            StreamsManager.Instance.DeactivateStream(previous);
            Items[nIndex] = item;
            if (SelectedItem == previous)
            {
                SelectedItem = item;
            }
            ActivateStream(item);
        }

        public void RemoveItem(object item)
        {
            if (item == null || !IsItemActive(item))
            {
                return;
            }
            StreamsManager.Instance.DeactivateStream(item);
            Items.Remove(item);
            if (SelectedItem == item)
            {
                SelectedItem = null;
            }
        }

        public void RemoveAllItems()
        {
            while (Items.Count > 0)
            {
                RemoveItem(Items[Items.Count - 1]);
            }
        }

        /// <summary>
        /// Replaces the live camera by the same camera waiting for the time to play back from.
        /// </summary>
        public void ActivatePlaybackForLiveDevice(LiveCamera device)
        {
            int nIndex = FindIndexForItem(device);
            if (nIndex < 0)
            {
                return;
            }
            AddItem(new PlaybackDeviceWaitingForTimeSelection()
            {
                SourceDevice = device,
                IsSourceDeviceLive = true,
                TxName = device.SiteName,
                SelectedTime = device.LastFrameTime
            }, nIndex);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new VideoMatrixItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is VideoMatrixItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            VideoMatrixItem container = (VideoMatrixItem)element;
            container.IsSelected = item == SelectedItem;
            container.MouseLeftButtonDown += OnItemMouseLeftButtonDown;
        }

        private void OnItemMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SelectedItem = ItemContainerGenerator.ItemFromContainer((DependencyObject)sender);
        }

        private static void ActivateStream(object item)
        {
            if (item is LiveCamera)
            {
                StreamsManager.Instance.ActivateLiveVideo((LiveCamera)item, LiveVideoQuality);
            }
            else if (item is LiveMicrophone)
            {
                StreamsManager.Instance.ActivateLiveAudio((LiveMicrophone)item);
            }
            else if (item is PlaybackCamera)
            {
                StreamsManager.Instance.ActivatePlaybackCamera((PlaybackCamera)item);
            }
            else if (item is PlaybackGroup)
            {
                StreamsManager.Instance.ActivatePlaybackGroup((PlaybackGroup)item);
            }
        }

        private static void OnSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VideoMatrix)d).PreviousSize = (int)e.OldValue;
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VideoMatrix matrix = (VideoMatrix)d;
            foreach (object item in matrix.Items)
            {
                VideoMatrixItem container = matrix.ItemContainerGenerator.ContainerFromItem(item) as VideoMatrixItem;
                if (container != null)
                {
                    container.IsSelected = item == e.NewValue;
                }
            }
        }
    }
}
