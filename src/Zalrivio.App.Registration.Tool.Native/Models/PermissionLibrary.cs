/*
 * Defines a fixed catalogue of permission entries, each pairing a permission name with the
 * ApplicationId of the resource that owns it, its own PermissionId, a Type string ("Role" or
 * "Scope" in every shown entry) and the application tags that use it. The entries are built once
 * as static readonly fields of the nested GraphPermission class, and AllPermissions gathers every
 * one of them into a single array. Callers can walk that array and pick entries by Type, by
 * ApplicationId or by a tag in UseApplications.
 */
namespace Zalrivio.App.Registration.Tool.Native.Models;

using System;

/// <summary>
/// Entries are shared static instances, yet every property has a public setter, so a change made
/// through one reference is seen by every other reader of the same entry, including later results
/// of AllPermissions.
/// </summary>
public class PermissionLibrary
{
    #region props
    public string Name { get; set; }
    public Guid ApplicationId { get; set; }
    public Guid PermissionId { get; set; }
    public string Type { get; set; }
    public string[] UseApplications { get; set; }
    #endregion

    #region .ctors
    /// <summary>
    /// The useApplications argument must not be null, because Split is called on it directly; the
    /// other arguments are stored as given without checks.
    /// </summary>
    public PermissionLibrary(string name, Guid applicationId, Guid permissionId, string type, string useApplications)
    {
     Name = name;
     ApplicationId = applicationId;
     PermissionId = permissionId;
     Type = type;
     // The tag list is split on commas with no trimming, so "Connector,Gast,Migration" becomes
     // three elements ["Connector", "Gast", "Migration"], a value such as "A, B" would keep the
     // leading space in " B", and an empty string gives one empty element rather than an empty
     // array.
     UseApplications = useApplications.Split(',');

    }

    #endregion

    /// <summary>
    /// Each read builds a new array of 35 entries, one for each field of GraphPermission. Callers
    /// may reorder or replace items in their array without affecting other callers, but the
    /// elements are the shared instances. Name alone is not unique in this array:
    /// "Directory.Read.All", "Files.ReadWrite.All", "Group.Read.All", "Group.ReadWrite.All",
    /// "User.Invite.All" and "User.Read.All" each appear twice, once as "Role" and once as "Scope",
    /// with different PermissionIds. A lookup must therefore use PermissionId, or Name together
    /// with Type and ApplicationId.
    /// </summary>
    public static PermissionLibrary[] AllPermissions
    {
        get
        {
            // The collection expression is evaluated on every get, so the order here is the order
            // callers see: the "Role" entries prefixed Application first, then the Delegated
            // "Scope" entries, then the entries for other ApplicationId values.
            return [
                GraphPermission.ApplicationDirectoryReadAll,
                GraphPermission.ApplicationFilesReadWriteAll,
                GraphPermission.ApplicationGroupReadAll,
                GraphPermission.ApplicationGroupReadWriteAll,
                GraphPermission.ApplicationUserInviteAll,
                GraphPermission.ApplicationUserReadWriteAll,
                GraphPermission.ApplicationUserReadAll,
                GraphPermission.ApplicationGroupMemberReadAll,
                GraphPermission.ApplicationCalendarsReadWrite,

                

                GraphPermission.DelegatedCalendarsRead,
                GraphPermission.DelegatedCalendarsReadShared,
                GraphPermission.DelegatedDirectoryReadAll,
                GraphPermission.DelegatedEmail,
                GraphPermission.DelegatedFilesReadWrite,
                GraphPermission.DelegatedFilesReadWriteAll,
                GraphPermission.DelegatedGroupReadAll,
                GraphPermission.DelegatedGroupReadWriteAll,
                GraphPermission.DelegatedMailRead,
                GraphPermission.DelegatedPresenceReadAll,
                GraphPermission.DelegatedProfile,
                GraphPermission.DelegatedSitesManageAll,
                GraphPermission.DelegatedSubscriptionReadAll,
                GraphPermission.DelegatedTasksReadWrite,
                GraphPermission.DelegatedTeamReadBasicAll,
                GraphPermission.DelegatedUserInviteAll,
                GraphPermission.DelegatedUserRead,
                GraphPermission.DelegatedUserReadAll,
                GraphPermission.AllSitesFullControl,
                GraphPermission.IMAPAccessAsApp,
                GraphPermission.SMTPSendAsapp,
                GraphPermission.DatasetReadWriteAll,
                GraphPermission.GatewayReadWriteAll,
                GraphPermission.ReportReadWriteAll,
                GraphPermission.WorkspaceReadWriteAll,
                GraphPermission.AppReadAll
                ];
        }
    }

    #region static permissions

    /// <summary>
    /// The static readonly fields are initialised in the order written, before the first access to
    /// any of them, so AllPermissions never sees a null entry. Only the reference is readonly; the
    /// fields use four distinct ApplicationId values, which group entries by owning resource.
    /// </summary>
    public static class GraphPermission
    {
        /// <summary>
        /// The entries prefixed Application all use Type "Role" and share one ApplicationId with
        /// the Delegated entries below.
        /// </summary>
        public static readonly PermissionLibrary ApplicationDirectoryReadAll = new ("Directory.Read.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("7ab1d382-f21e-4acd-a863-ba3e13f7da61"),"Role","Connector");
        public static readonly PermissionLibrary ApplicationFilesReadWriteAll = new ("Files.ReadWrite.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("75359482-378d-4052-8f01-80520e7db3cd"),"Role","Connector");
        public static readonly PermissionLibrary ApplicationGroupReadAll = new ("Group.Read.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("5b567255-7703-4780-807c-7be8301ae99b"),"Role","Connector");
        public static readonly PermissionLibrary ApplicationGroupReadWriteAll = new ("Group.ReadWrite.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("62a82d76-70ea-41e2-9197-370581804d09"),"Role","Connector");
        public static readonly PermissionLibrary ApplicationUserInviteAll = new ("User.Invite.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("09850681-111b-4a89-9bed-3f2cae46d706"),"Role","Migration");
        /// <summary>
        /// This is the only Application entry with several tags; after the split, its
        /// UseApplications has three elements, so a tag filter for any of them includes it.
        /// </summary>
        public static readonly PermissionLibrary ApplicationUserReadWriteAll = new ("User.ReadWrite.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("741f803b-c850-494e-b5df-cde7c675a1ca"),"Role","Connector,Gast,Migration");
        public static readonly PermissionLibrary ApplicationUserReadAll = new ("User.Read.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("df021288-bdef-4463-88db-98f22de89214"),"Role","Customers");
        public static readonly PermissionLibrary ApplicationGroupMemberReadAll = new ("GroupMember.Read.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("98830695-27a2-44f7-8c18-0c3ebc9698f6"),"Role","Customers");
        public static readonly PermissionLibrary ApplicationCalendarsReadWrite = new ("Calendars.ReadWrite", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("ef54d2bf-783f-4e0f-bca1-3210c0444d99"),"Role","ExchangeOnline");



        /// <summary>
        /// The Delegated entries all use Type "Scope", and a tag list such as "Widget,Teams" makes
        /// the same entry count for both tags.
        /// </summary>
        public static readonly PermissionLibrary DelegatedCalendarsRead = new ("Calendars.Read", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("465a38f9-76ea-45b9-9f34-9e8b0d4b0b42"),"Scope","Widget,Teams");
        public static readonly PermissionLibrary DelegatedCalendarsReadShared = new("Calendars.Read.Shared", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("2b9c4092-424d-4249-948d-b43879977640"), "Scope", "Widget");
        /// <summary>
        /// This entry has the same Name as ApplicationDirectoryReadAll but a different Type and
        /// PermissionId, so the two are separate permissions.
        /// </summary>
        public static readonly PermissionLibrary DelegatedDirectoryReadAll = new("Directory.Read.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("06da0dbc-49e2-44d2-8312-53f166ab848a"), "Scope", "Link,Connector");
        public static readonly PermissionLibrary DelegatedEmail = new("Email", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("64a6cdd6-aab1-4aaf-94b8-3cc8405e90d0"), "Scope", "Auth,Suite");
        public static readonly PermissionLibrary DelegatedFilesReadWrite = new("Files.ReadWrite", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("5c28f0bf-8a70-41f1-8ab2-9032436ddb65"), "Scope", "Connector");
        public static readonly PermissionLibrary DelegatedFilesReadWriteAll = new("Files.ReadWrite.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("863451e7-0667-486c-a5d6-d135439485f0"), "Scope", "Connector");
        public static readonly PermissionLibrary DelegatedGroupReadAll = new("Group.Read.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("5f8c59db-677d-491f-a6b8-5f174b11ec1d"), "Scope", "Connector");
        public static readonly PermissionLibrary DelegatedGroupReadWriteAll = new("Group.ReadWrite.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("4e46008b-f24c-477d-8fff-7bb4ec7aafe0"), "Scope", "Connector");
        public static readonly PermissionLibrary DelegatedMailRead = new("Mail.Read", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("570282fd-fa5c-430d-a7fd-fc8dc98a9dca"), "Scope", "Widget");
        public static readonly PermissionLibrary DelegatedPresenceReadAll = new("Presence.Read.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("9c7a330d-35b3-4aa1-963d-cb2b9f927841"), "Scope", "Teams");
        public static readonly PermissionLibrary DelegatedProfile = new("Profile", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("14dad69e-099b-42c9-810b-d002981feec1"), "Scope", "Auth,Suite");
        public static readonly PermissionLibrary DelegatedSitesManageAll = new("Sites.Manage.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("65e50fdc-43b7-4915-933e-e8138f11f40a"), "Scope", "Link");
        public static readonly PermissionLibrary DelegatedSubscriptionReadAll = new("Subscription.Read.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("5f88184c-80bb-4d52-9ff2-757288b2e9b7"), "Scope", "Connector");
        public static readonly PermissionLibrary DelegatedTasksReadWrite = new("Tasks.ReadWrite", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("2219042f-cab5-40cc-b0d2-16b1540b4c5f"), "Scope", "Widget");
        public static readonly PermissionLibrary DelegatedTeamReadBasicAll = new("Team.ReadBasic.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("485be79e-c497-4b35-9400-0e3fa7f2a5d4"), "Scope", "Teams");
        public static readonly PermissionLibrary DelegatedUserInviteAll = new("User.Invite.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("63dd7cd9-b489-4adf-a28c-ac38b9a0f962"), "Scope", "Gast");
        /// <summary>
        /// With six tags, this has the widest tag list in the catalogue and is included for any of
        /// Widget, Teams, Link, Connector, Migration or Customers.
        /// </summary>
        public static readonly PermissionLibrary DelegatedUserRead = new("User.Read", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("e1fe6dd8-ba31-4d61-89e7-88639da4683d"), "Scope", "Widget,Teams,Link,Connector,Migration,Customers");
        public static readonly PermissionLibrary DelegatedUserReadAll = new("User.Read.All", new Guid("00000003-0000-0000-c000-000000000000"), new Guid("a154be20-db9c-4678-8ab7-66f6cc099a59"), "Scope", "Teams");
        /// <summary>
        /// This entry is the only one with its ApplicationId, so a grouping by ApplicationId puts
        /// it in a resource group of its own.
        /// </summary>
        public static readonly PermissionLibrary AllSitesFullControl = new("AllSites.FullControl", new Guid("00000003-0000-0ff1-ce00-000000000000"), new Guid("56680e0d-d2a3-4ae1-80d8-3c4f2100e3d0"), "Scope", "Connector");
        
        /// <summary>
        /// This entry and the next have no Application prefix but still use Type "Role"; they share
        /// an ApplicationId of their own and the tag "InboundMail".
        /// </summary>
        public static readonly PermissionLibrary IMAPAccessAsApp = new("IMAP.AccessAsApp", new Guid("00000002-0000-0ff1-ce00-000000000000"), new Guid("5e5addcd-3e8d-4e90-baf5-964efab2b20a"), "Role", "InboundMail");
        public static readonly PermissionLibrary SMTPSendAsapp = new("SMTPSendAsapp", new Guid("00000002-0000-0ff1-ce00-000000000000"), new Guid("7146a1f0-8703-45b3-9eae-527a64c00995"), "Role", "InboundMail");
        /// <summary>
        /// The last five entries share one ApplicationId, Type "Scope" and the single tag
        /// "PowerBI".
        /// </summary>
        public static readonly PermissionLibrary DatasetReadWriteAll = new("Dataset.ReadWrite.All", new Guid("00000009-0000-0000-c000-000000000000"), new Guid("322b68b2-0804-416e-86a5-d772c567b6e6"), "Scope", "PowerBI");
        public static readonly PermissionLibrary GatewayReadWriteAll = new("Gateway.ReadWrite.All", new Guid("00000009-0000-0000-c000-000000000000"), new Guid("ddb3ca45-a192-477d-acb2-46bf9dc586de"), "Scope", "PowerBI");
        public static readonly PermissionLibrary ReportReadWriteAll = new("Report.ReadWrite.All", new Guid("00000009-0000-0000-c000-000000000000"), new Guid("7504609f-c495-4c64-8542-686125a5a36f"), "Scope", "PowerBI");
        public static readonly PermissionLibrary WorkspaceReadWriteAll = new("Workspace.ReadWrite.All", new Guid("00000009-0000-0000-c000-000000000000"), new Guid("445002fb-a6f2-4dc1-a81e-4254a111cd29"), "Scope", "PowerBI");
        public static readonly PermissionLibrary AppReadAll = new("App.Read.All", new Guid("00000009-0000-0000-c000-000000000000"), new Guid("8b01a991-5a5a-47f8-91a2-84d6bfd72c02"), "Scope", "PowerBI");
    }

    #endregion
}
