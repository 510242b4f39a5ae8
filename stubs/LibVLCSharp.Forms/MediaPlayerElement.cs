// Stand-in for LibVLCSharp.Forms (not served here): the video surface and the app lifecycle message.
using System;
using LibVLCSharp.Shared;
using Xamarin.Forms;

namespace LibVLCSharp.Forms.Shared
{
    /// <summary>
    /// The message the app sends on sleep and resume, with those topics.
    /// </summary>
    public class LifecycleMessage
    {
        public const string OnSleep = "OnSleep";
        public const string OnResume = "OnResume";
    }

    /// <summary>
    /// Shows its MediaPlayer (no picture here): pauses it when the app sleeps and plays it again on resume.
    /// </summary>
    public class MediaPlayerElement : View
    {
        public static readonly BindableProperty LibVLCProperty = BindableProperty.Create(nameof(LibVLC), typeof(LibVLC), typeof(MediaPlayerElement), null);
        public static readonly BindableProperty MediaPlayerProperty = BindableProperty.Create(nameof(MediaPlayer), typeof(MediaPlayer), typeof(MediaPlayerElement), null);
        public static readonly BindableProperty EnableRendererDiscoveryProperty = BindableProperty.Create(nameof(EnableRendererDiscovery), typeof(bool), typeof(MediaPlayerElement), true);

        bool pausedOnSleep;

        public MediaPlayerElement()
        {
            MessagingCenter.Subscribe<LifecycleMessage>(this, LifecycleMessage.OnSleep, m => OnSleep());
            MessagingCenter.Subscribe<LifecycleMessage>(this, LifecycleMessage.OnResume, m => OnResume());
        }

        public LibVLC LibVLC { get => (LibVLC)GetValue(LibVLCProperty); set => SetValue(LibVLCProperty, value); }
        public MediaPlayer MediaPlayer { get => (MediaPlayer)GetValue(MediaPlayerProperty); set => SetValue(MediaPlayerProperty, value); }
        public bool EnableRendererDiscovery { get => (bool)GetValue(EnableRendererDiscoveryProperty); set => SetValue(EnableRendererDiscoveryProperty, value); }

        // A player already freed by its owner is left alone.
        MediaPlayer LivePlayer => MediaPlayer is MediaPlayer player && player.NativeReference != IntPtr.Zero ? player : null;

        void OnSleep()
        {
            MediaPlayer player = LivePlayer;
            pausedOnSleep = player?.IsPlaying == true;
            if (pausedOnSleep)
                player.SetPause(true);
        }

        void OnResume()
        {
            if (pausedOnSleep)
                LivePlayer?.Play();
            pausedOnSleep = false;
        }
    }
}
