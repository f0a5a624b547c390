/*
 * Plain data for one service principal: nullable Id, display name and app display name.
 */
namespace Zalrivio.App.Registration.Tool.Native.Models
{
    public class ServicePrincipal
    {
        public string? Id { get; set; }
        public string DisplayName { get; set; }
        public string AppDisplayName { get; set; }
    }
}
