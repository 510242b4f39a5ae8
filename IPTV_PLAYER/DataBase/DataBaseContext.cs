using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xtream.Client;

namespace IPTV_PLAYER.DataBase
{
    /// <summary>
    /// The playlists and bookmarks, in a SQLite file of the user's local application data folder.
    /// </summary>
    public class DataBaseContext : DbContext
    {
        readonly string dbPath;

        public DbSet<PlayList> PlayLists { get; set; }
        public DbSet<Bookmark> Bookmarks { get; set; }

        static DataBaseContext()
        {
            SQLitePCL.Batteries_V2.Init();
        }

        public DataBaseContext()
        {
            dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "IPTV_PLAYER.db3");
            Database.EnsureCreated();
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite($"Filename={dbPath}");
        }

        /// <summary>
        /// Marks the items bookmarked for this playlist and type; a series is matched on its Series_id.
        /// </summary>
        public void InitBookmarks(int playListId, MediaType type, IEnumerable<Channels> items)
        {
            string streamType = type.ToString();
            HashSet<int> ids = new HashSet<int>(Bookmarks.Where(b => b.PlayListID == playListId && b.Stream_type == streamType).Select(b => b.Stream_id));
            foreach (Channels item in items)
                item.IsBookMarked = ids.Contains(item is SerieInfo serie ? serie.Series_id : item.Stream_id);
        }
    }
}
