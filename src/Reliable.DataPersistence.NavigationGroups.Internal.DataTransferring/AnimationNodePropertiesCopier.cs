/*
 * Applies a loosely typed bag of updated values onto a NavigationGroupAnimationNode. Each key is
 * lower-cased and matched against a fixed set of names, and its value is assigned with a cast to
 * the target property's type. Each entry is handled on its own, so one value that fails to convert
 * is skipped while the rest still apply. Keys that match no name are ignored and leave the node
 * untouched.
 */
namespace Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring
{
    using RCWebViewDBLibrary.Models;
    using System;
    using System.Collections.Generic;

    public class AnimationNodePropertiesCopier : IAnimationNodePropertiesCopier
    {
        /// <summary>
        /// Entries are applied in the dictionary's enumeration order. Because matching ignores
        /// case, keys such as "Width" and "WIDTH" both set Width, and whichever is enumerated last
        /// wins.
        /// </summary>
        public void CopyNodePropertiesValues(NavigationGroupAnimationNode destination, IDictionary<string, object> updatedProperties)
        {
            // Typing the value as dynamic makes every cast below a runtime conversion. A boxed
            // double can still become a float, but a string, or a null for a float, raises
            // RuntimeBinderException.
            foreach (KeyValuePair<string, dynamic> property in updatedProperties)
            {
                // Only RuntimeBinderException is caught, so an unconvertible value leaves its
                // property unchanged and the loop moves on. Any other exception escapes and stops
                // the loop, with earlier entries already applied.
                try
                {
                    string propertyName = property.Key;
                    // A null or empty key cannot name a property, so it is skipped before
                    // lower-casing.
                    if (!string.IsNullOrEmpty(propertyName))
                    {
                        // Lower-casing makes the match case-insensitive; ToLower uses the current
                        // culture.
                        propertyName = propertyName.ToLower();
                    }
                    else
                    {
                        continue;
                    }

                    if (IsAnimationNameProperty(propertyName))
                    {
                        destination.AnimationName = (string)property.Value;
                    }
                    else if (IsConfigVersionIdProperty(propertyName))
                    {
                        // The incoming key for ConfigVersionId is "versionid", not
                        // "configversionid".
                        destination.ConfigVersionId = (string)property.Value;
                    }
                    else if (IsPositionLeftProperty(propertyName))
                    {
                        destination.PositioningLeft = (float)property.Value;
                    }
                    else if (IsPositionTopProperty(propertyName))
                    {
                        destination.PositioningTop = (float)property.Value;
                    }
                    else if (IsWidthProperty(propertyName))
                    {
                        destination.Width = (float)property.Value;
                    }
                    else if (IsHeightProperty(propertyName))
                    {
                        destination.Height = (float)property.Value;
                    }
                    else if (IsMaintainAspectRatioProperty(propertyName))
                    {
                        // The key "aspectlocked" is the one that sets MaintainAspectRatio.
                        destination.MaintainAspectRatio = (bool)property.Value;
                    }
                    else if (IsDisplayIndexProperty(propertyName))
                    {
                        // The display index is stored on NavigationGroupNode2 rather than on the
                        // animation node itself, and the value is cast to int.
                        destination.NavigationGroupNode2.DisplayIndex = (int)property.Value;
                    }
                    else if (IsMapLocationsProperty(propertyName))
                    {
                        destination.MapLocations = (string)property.Value;
                    }
                }
                catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException) { }
            }
        }

        /// <summary>
        /// Each predicate compares against an exact lower-case literal, so it only matches a key
        /// the caller has already lower-cased.
        /// </summary>
        private bool IsAnimationNameProperty(string sourcePropertyName) => sourcePropertyName == "animationname";

        private bool IsConfigVersionIdProperty(string sourcePropertyName) => sourcePropertyName == "versionid";

        private bool IsDisplayIndexProperty(string sourcePropertyName) => sourcePropertyName == "displayindex";

        private bool IsHeightProperty(string sourcePropertyName) => sourcePropertyName == "height";

        private bool IsMaintainAspectRatioProperty(string sourcePropertyName) => sourcePropertyName == "aspectlocked";

        private bool IsMapLocationsProperty(string sourcePropertyName) => sourcePropertyName == "maplocations";

        private bool IsPositionLeftProperty(string sourcePropertyName) => sourcePropertyName == "positioningleft";

        private bool IsPositionTopProperty(string sourcePropertyName) => sourcePropertyName == "positioningtop";

        private bool IsWidthProperty(string sourcePropertyName) => sourcePropertyName == "width";
    }
}
