/*
 * Maps a navigation group row: the database assigns Id, and the optional SiteId foreign key
 * resolves to Site through the private entity reference. Site has no setter, so a group's site is
 * changed through SiteId.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace RCWebViewDBLibrary.Models
{
    [Table]
    public class NavigationGroup
    {
        private EntityRef<Site> site;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)]
        public int Id { get; set; }

        [Column]
        public string Name { get; set; }

        [Column]
        public string Guid { get; set; }

        [Column]
        public string GraphicFile { get; set; }

        [Column]
        public int? SiteId { get; set; }

        [Association(Storage = nameof(site), ThisKey = nameof(SiteId), OtherKey = nameof(Models.Site.Id), IsForeignKey = true)]
        public Site Site => site.Entity;
    }
}
