/*
 * Shows playback sites for time selection. Once the control is loaded, it requests the sites from
 * PlaybackTreeService. The completed event then stores the returned collection in the
 * PlaybackSites dependency property for bindings to use.
 */
using System;
using System.Windows;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.Services.PlaybackTree;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.Resources;

namespace Valnebex.Web.Silverlight.Core.Controls
{
  public class PlaybackTimeSelectionController : DeviceController
  {
    private static Type s_thisType = typeof(PlaybackTimeSelectionController);

    /// <summary>
    /// Defaults to null, so bound views show nothing until the request completes.
    /// </summary>
    public static readonly DependencyProperty PlaybackSitesProperty =
      DependencyProperty.Register(
        "PlaybackSites",
        typeof(PlaybackSiteCollection),
        s_thisType,
        new PropertyMetadata(null));

    public PlaybackSiteCollection PlaybackSites {
      get { return (PlaybackSiteCollection)GetValue(PlaybackSitesProperty); }
      set { SetValue(PlaybackSitesProperty, value); }
    }
    public PlaybackTimeSelectionController()
    {
      // The request is deferred to Loaded so it starts only when the control enters the visual
      // tree.
      Loaded += OnLoaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      PlaybackTreeService.RequestPlaybackSitesCompleted += OnRequestPlaybackSitesCompleted;
      PlaybackTreeService.RequestPlaybackSitesAsynchronous();
    }

    private void OnRequestPlaybackSitesCompleted(object sender, RequestPlaybackTreeSitesAsyncEventArgs e)
    {
      // SetValue updates any bindings on PlaybackSites.
      PlaybackSites = e.PlaybackSites;
    }
  }

}
