/*
 * Group data: GroupResponse and GroupItem read a page of groups and its @odata.nextLink, while
 * GroupModel holds one group's names and object id without raising change notifications.
 */
using System.Collections.Generic;
using Zalrivio.App.Registration.Tool.Native.ViewModels;

namespace Zalrivio.App.Registration.Tool.Native.Models
{
    public class GroupModel : ViewModelBase
    {
        public string Name { get; set; }
        public string ObjectId { get; set; }
        public string DisplayName { get; set; }
    }

    public class GroupResponse
    {
        public List<GroupItem> Value { get; set; }
        [Newtonsoft.Json.JsonProperty("@odata.nextLink")]
        public string? NextLink { get; set; }
    }
    public class GroupItem
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
    }
}
