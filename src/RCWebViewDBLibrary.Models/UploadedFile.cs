/*
 * Maps an uploaded file by its encoded name, the caller-supplied primary key, to its file name.
 */
using System.Data.Linq.Mapping;

namespace RCWebViewDBLibrary.Models
{
    [Table]
    public class UploadedFile
    {
        [Column(IsPrimaryKey = true)]
        public string EncodedFileName { get; set; }

        [Column]
        public string FileName { get; set; }
    }
}
