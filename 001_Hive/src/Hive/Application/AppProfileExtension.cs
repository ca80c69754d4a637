/*
 * Parts of the app profile: the base of its extensions, the platform profiles, and the attributes
 * that tell the profile editor how to show an extension's field and for which platform profile.
 */
using System;

namespace Hive.Application
{
    [Serializable]
    public abstract class AppProfileExtension
    {
        public virtual bool CanDisable
        {
            get { return false; }
        }
    }

    public class GooglePlayAppProfile
    {
        public string SharedFilesProviderAuthorities;

        public string EncodedApplicationPublicKey = string.Empty;

        public string ApplicationPublicKey { get; set; }

        public string GetSharedFilesProviderAuthorities()
        {
            return SharedFilesProviderAuthorities;
        }
    }

    public class IosAppProfile
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ToggleLeftAttribute : Attribute
    {
        public ToggleLeftAttribute(string label = null)
        {
            Label = label;
        }

        public string Label { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class AppProfileFilterAttribute : Attribute
    {
        public Type ProfileType { get; set; }
    }
}
