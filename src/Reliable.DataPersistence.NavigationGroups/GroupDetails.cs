/*
 * Plain mutable data holder for IGroupDetails: a group's name and Guid string, its default font,
 * and its background image's path, original name and pixel size, all as auto-properties.
 */
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.BusinessDomains.NavigationGroups.Rendering;
using System;

namespace Reliable.DataPersistence.NavigationGroups {
    public class GroupDetails : IGroupDetails {
        public int BackgroundHeight { get; set; }
        public string BackgroundImageOriginalName { get; set; }
        public string BackgroundImagePath { get; set; }
        public int BackgroundWidth { get; set; }
        public INodeFont DefaultFont { get; set; }
        public string Guid { get; set; }
        public string Name { get; set; }
    }
}
