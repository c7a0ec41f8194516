/*
 * A fixed font: black "#000000", Arial, size 12, normal style and weight; every instance gives
 * these values.
 */
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;

namespace Reliable.DataPersistence.Core
{
    public class DefaultFont : INodeFont
    {
        public string Colour => "#000000";
        public string FontFamily => "Arial";
        public int? Size => 12;
        public string Style => "normal";
        public string Weight => "normal";
    }
}
