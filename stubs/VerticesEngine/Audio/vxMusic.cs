// Stand-in for the VerticesEngine game engine: the music playlist.
using System.Collections.Generic;
using Microsoft.Xna.Framework.Media;

namespace VerticesEngine.Audio
{
    public class vxSong
    {
        public Song Song { get; }
        public string Title { get; }
        public string Author { get; }

        public vxSong(Song song, string title, string author)
        {
            Song = song;
            Title = title;
            Author = author;
        }
    }

    public class vxMusicPlayList
    {
        public List<vxSong> Songs { get; } = new List<vxSong>();
        /// <summary>The song playing; the first one starts once the game's content is loaded.</summary>
        public int CurrentSongIndex { get; set; }

        internal void PlayCurrentSong()
        {
            if (CurrentSongIndex >= Songs.Count)
                return;
            MediaPlayer.Volume = vxAudioManager.MusicVolume;
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Play(Songs[CurrentSongIndex].Song);
        }
    }

    public static partial class vxAudioManager
    {
        public static vxMusicPlayList Music { get; } = new vxMusicPlayList();
    }
}
