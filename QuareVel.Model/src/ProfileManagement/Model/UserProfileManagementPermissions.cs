namespace QuareVel.ProfileManagement.Model
{
    using System;

    /// <summary>
    /// The user profile management related permissions of the
    /// system.
    /// </summary>
    public static class UserProfileManagementPermissions
    {
        /// <summary>
        /// View Users permission
        /// </summary>
        public static readonly Guid ViewUsers = new Guid("1A594128-5655-4d8b-98FC-036E614C5145");

        /// <summary>
        /// Add and Edit Users permission
        /// </summary>
        public static readonly Guid AddAndEditUsers = new Guid("51AD22BD-2512-49e7-A9C0-6EE58E6EBFB9");

        /// <summary>
        /// Delete Users permission
        /// </summary>
        public static readonly Guid DeleteUsers = new Guid("BBB96902-EE62-44c7-ADD9-045B2DA35C73");

        /// <summary>
        /// Reset Users permission
        /// </summary>
        public static readonly Guid ResetUsers = new Guid("3EE48430-8256-41D7-B54C-7B4B50D1355B");

        /// <summary>
        /// View Profiles permission
        /// </summary>
        public static readonly Guid ViewProfiles = new Guid("226FE84C-BCA6-4d59-9DC8-345785871B24");

        /// <summary>
        /// Add and Edit Profiles permission
        /// </summary>
        public static readonly Guid AddAndEditProfiles = new Guid("884D720F-54BF-41dc-BFD1-7D72AD57710A");

        /// <summary>
        /// Delete Profiles permission
        /// </summary>
        public static readonly Guid DeleteProfiles = new Guid("AAF8FAE9-0FC8-401f-B5D8-B23533D13AAE");

        /// <summary>
        /// Configure User Profile Management permission
        /// </summary>
        public static readonly Guid ConfigureUserProfileManagement = new Guid("1EEB95DC-6A1D-471d-A3F4-CF21B3214584");
    }
}
