/*
 * Reply wrapper whose Value array holds the returned ServicePrincipal entries.
 */
namespace Zalrivio.App.Registration.Tool.Native.Models
{
    public class ServicePrincipalsResponse
    {
        public ServicePrincipal[] Value { get; set; }
    }
}
