using LibVLCSharp.Shared;
using System;

namespace IPTV_PLAYER.ViewModels
{
    /// <summary>
    /// The LibVLC and MediaPlayer that MediPlayerPage's MediaPlayerElement shows; they live from
    /// the page's construction until it disappears.
    /// </summary>
    public class MediaPlayerElementPageViewModel
    {
        static MediaPlayerElementPageViewModel() => Core.Initialize();

        public LibVLC LibVLC { get; }
        public MediaPlayer MediaPlayer { get; }

        public MediaPlayerElementPageViewModel(string url)
        {
            LibVLC = new LibVLC();
            using (Media media = new Media(LibVLC, new Uri(url), ":network-caching=1500"))
                MediaPlayer = new MediaPlayer(media);
        }

        public void OnAppearing() => MediaPlayer.Play();

        public void OnDisappearing()
        {
            MediaPlayer.Stop();
            MediaPlayer.Dispose();
            LibVLC.Dispose();
        }
    }
}
