namespace Gardaria.Employee.Staff.Entities.DataModel
{
    using SQLiteNetExtensions.Attributes;
    using System;
    using System.Collections.Generic;
    using Gardaria.Employee.Staff.Entities.Enums;

    /// <summary>
    /// A menu entry stored in the local SQLite database; which entries show and where depends on
    /// Roles, Order and the sub-menu fields.
    /// </summary>
    public class AppStaffMenu
    {
        /// <summary>
        /// The SQLite mapping needs a parameterless constructor to build rows.
        /// </summary>
        public AppStaffMenu() { }

        #region Public Properties

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the title resource.
        /// </summary>
        /// <value>The title resource.</value>
        public string TitleResource { get; set; }

        /// <summary>
        /// Gets or sets the image resource.
        /// </summary>
        /// <value>The image resource.</value>
        public string ImageResource { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the roles.
        /// </summary>
        /// <value>The roles.</value>
        [TextBlob("RolesBlobbed")]
        public List<string> Roles { get; set; }

        /// <summary>
        /// Roleses the blobbed.
        /// </summary>
        /// <value>The roles blobbed.</value>
        public string RolesBlobbed { get; set; }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>The order.</value>
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has sub menu.
        /// </summary>
        /// <value><c>true</c> if this instance has sub menu; otherwise, <c>false</c>.</value>
        public bool HasSubMenu { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is sub menu.
        /// </summary>
        /// <value><c>true</c> if this instance is sub menu; otherwise, <c>false</c>.</value>
        public bool IsSubMenu { get; set; }

        /// <summary>
        /// Gets or sets the parents identifier.
        /// </summary>
        /// <value>The parents identifier.</value>
        [TextBlob("ParentsIdBlob")]
        public List<string> ParentsId { get; set; }

        /// <summary>
        /// Gets or sets the parents identifier.
        /// </summary>
        /// <value>The parents identifier.</value>
        public string ParentsIdBlob { get; set; }

        /// <summary>
        /// Caption, body text and value shown for an entry; optional.
        /// </summary>
        public string TextNavigationButton { get; set; }

        public string Description { get; set; }

        public string Value { get; set; }

        #endregion Public Properties

    }
}
