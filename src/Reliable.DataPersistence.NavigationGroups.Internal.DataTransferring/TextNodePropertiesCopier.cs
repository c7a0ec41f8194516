/*
 * Applies a loosely typed bag of updated values onto a NavigationGroupTextNode. Each key is
 * lower-cased and matched exactly against the supported names held in the constants, and its value
 * is assigned with a cast to the target property's type. Unrecognised keys are ignored. Unlike the
 * animation copier, a value that cannot be converted is not caught, so the first bad entry aborts
 * the loop with earlier entries already written to the node.
 */
namespace Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring
{
    using RCWebViewDBLibrary.Models;
    using System.Collections.Generic;

    public class TextNodePropertiesCopier : ITextNodePropertiesCopier
    {
        /// <summary>
        /// The constants must stay lower-case because keys are lower-cased before comparison; a
        /// constant containing an uppercase letter would never match.
        /// </summary>
        private const string SupportedPropertyDisplayIndex = "displayindex";
        private const string SupportedPropertyDisplayName = "displayname";
        private const string SupportedPropertyDisplayType = "displaytype";
        private const string SupportedPropertyHeight = "height";
        private const string SupportedPropertyModifiableByEndUser = "modifiablebyenduser";
        private const string SupportedPropertyPositionLeft = "positioningleft";
        private const string SupportedPropertyPositionTop = "positioningtop";
        private const string SupportedPropertyShowUnits = "showunits";
        private const string SupportedPropertyWidth = "width";

        /// <summary>
        /// Since keys are lower-cased, "Width" and "WIDTH" both set Width, and whichever the
        /// dictionary enumerates last wins.
        /// </summary>
        public void CopyNodePropertiesValues(NavigationGroupTextNode destination, IDictionary<string, object> updatedProperties)
        {
            // Typing the value as dynamic makes each cast a runtime conversion. A boxed double
            // converts to float, but a string, or a null for a value-type property, throws
            // RuntimeBinderException out of this method.
            foreach (KeyValuePair<string, dynamic> property in updatedProperties)
            {
                string propertyName = property.Key;
                // A null or empty key cannot name a property, so it is skipped.
                if (!string.IsNullOrEmpty(propertyName))
                {
                    propertyName = propertyName.ToLower();
                }
                else
                {
                    continue;
                }

                if (IsDisplayNameProperty(propertyName))
                {
                    destination.DisplayName = (string)property.Value;
                }
                else if (IsPositionLeftProperty(propertyName))
                {
                    destination.PositioningLeft = (float)property.Value;
                }
                else if (IsPositionTopProperty(propertyName))
                {
                    destination.PositioningTop = (float)property.Value;
                }
                else if (IsShowUnitsProperty(propertyName))
                {
                    destination.ShowUnits = (bool)property.Value;
                }
                else if (IsDisplayTypeProperty(propertyName))
                {
                    // The key is "displaytype", but the property it sets is DisplayAsType, through
                    // a byte cast.
                    destination.DisplayAsType = (byte)property.Value;
                }
                else if (IsModifiableByEndUserProperty(propertyName))
                {
                    destination.ModifiableByEndUser = (bool)property.Value;
                }
                else if (IsWidthProperty(propertyName))
                {
                    destination.Width = (float)property.Value;
                }
                else if (IsHeightProperty(propertyName))
                {
                    destination.Height = (float)property.Value;
                }
                else if (IsDisplayIndexProperty(propertyName))
                {
                    // The display index is set on NavigationGroupNode2 rather than on the text
                    // node, through a byte cast, whereas the animation copier casts the same key
                    // to int.
                    destination.NavigationGroupNode2.DisplayIndex = (byte)property.Value;
                }
            }
        }

        private bool IsDisplayIndexProperty(string sourcePropertyName) => sourcePropertyName == SupportedPropertyDisplayIndex;

        private bool IsDisplayNameProperty(string sourcePropertyName) => sourcePropertyName == SupportedPropertyDisplayName;

        private bool IsDisplayTypeProperty(string sourcePropertyName) => sourcePropertyName == SupportedPropertyDisplayType;

        private bool IsHeightProperty(string sourcePropertyName) => sourcePropertyName == SupportedPropertyHeight;

        private bool IsModifiableByEndUserProperty(string sourcePropertyName) => sourcePropertyName == SupportedPropertyModifiableByEndUser;

        private bool IsPositionLeftProperty(string sourcePropertyName) => sourcePropertyName == SupportedPropertyPositionLeft;

        private bool IsPositionTopProperty(string sourcePropertyName) => sourcePropertyName == SupportedPropertyPositionTop;

        private bool IsShowUnitsProperty(string sourcePropertyName) => sourcePropertyName == SupportedPropertyShowUnits;

        private bool IsWidthProperty(string sourcePropertyName) => sourcePropertyName == SupportedPropertyWidth;
    }
}
