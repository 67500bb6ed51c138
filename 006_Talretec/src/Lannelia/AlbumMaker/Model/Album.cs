/*
 * Holds one album's id, name, optional description, timestamps and its pages, which page rendering
 * indexes by page number. Id and CreationTime are fixed after construction; the other members are
 * public fields that callers change directly.
 */
namespace Lannelia.AlbumMaker.Model
{
    using System;
    using System.Collections.Generic;

    public sealed class Album
    {
        public string Name;

        public Album(string id, string name, DateTime creationTime, DateTime lastWriteTime)
        {
            this.Id = id;
            this.Name = name;
            this.CreationTime = creationTime;
            this.LastWriteTime = lastWriteTime;
        }
        /// <summary>
        /// Same as the four-argument constructor, but also sets Description, which otherwise stays
        /// null.
        /// </summary>
        public Album(string id, string name, string desc, DateTime creationTime, DateTime lastWriteTime)
        {
            this.Id = id;
            this.Name = name;
            this.Description = desc;
            this.CreationTime = creationTime;
            this.LastWriteTime = lastWriteTime;
        }

        public string Id { get; private set; }

        public string Description;

        public DateTime CreationTime { get; private set; }

        public DateTime LastWriteTime;

        public List<Page> Pages = new List<Page>();
    }
}
