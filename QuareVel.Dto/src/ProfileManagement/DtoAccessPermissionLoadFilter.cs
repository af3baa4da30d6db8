namespace QuareVel.Dto.ProfileManagement
{
    /// <summary>
    /// Class definition of an load-filter for load operations of access permission objects.
    /// </summary>
    public class DtoAccessPermissionLoadFilter
    {
        /// <summary>
        /// An enumerable list of user profile ids.
        /// </summary>
        public IEnumerable<Guid> UserProfileIds { get; set; }

        /// <summary>
        /// An enumerable list of ids of an access permission.
        /// </summary>
        public IEnumerable<Guid> AccessPermissionIds { get; set; }
    }
}
