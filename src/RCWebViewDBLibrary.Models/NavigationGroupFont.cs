/*
 * Maps a font row with a database-assigned Id; Size is a nullable byte, so stored sizes run from 0
 * to 255.
 */
using System.Data.Linq.Mapping;

namespace RCWebViewDBLibrary.Models
{
    [Table]
    public class NavigationGroupFont
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id { get; set; }

        [Column]
        public string Colour { get; set; }

        [Column]
        public string Family { get; set; }

        [Column]
        public byte? Size { get; set; }
    }
}
