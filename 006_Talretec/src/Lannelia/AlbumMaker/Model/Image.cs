/*
 * Records one catalog picture: a fixed id, its source path, an optional copy path and a tag list
 * that starts empty. Path returns the copy whenever one is set and otherwise falls back to the
 * source.
 */
namespace Lannelia.AlbumMaker.Model
{
    using System.Collections.Generic;

    using Talretec.Office.Util;

    public sealed class Image
    {
        public Image(string id, string sourcePath)
        {
            this.Id = id;
            this.SourcePath = sourcePath;
            
            this.Tags = new List<string>();
        }

        public string Id { get; private set; }

        public string SourcePath { get; set; }

        public string CopyPath { get; set; }
        
        public List<string> Tags { get; set; }

        public string Path
        {
            get
            {
                if (!StringUtil.IsNullOrEmpty(this.CopyPath))
                {
                    return this.CopyPath;
                }

                return this.SourcePath;
            }
        }
    }
}
