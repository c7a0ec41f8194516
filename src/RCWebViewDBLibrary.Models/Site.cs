/*
 * Maps a site row whose database-assigned Id is what NavigationGroup.SiteId refers to.
 */
using System.Data.Linq.Mapping;

namespace RCWebViewDBLibrary.Models
{
    [Table]
    public class Site
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id { get; set; }

        [Column]
        public string BaseUrlDecoded { get; set; }
    }
}
