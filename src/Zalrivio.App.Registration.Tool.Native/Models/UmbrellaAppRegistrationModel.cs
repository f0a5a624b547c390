/*
 * Holds one app's ids and secret along with a group id and a federation URL, each setter storing
 * the value and raising PropertyChanged for bound views. JsonProperty binds appId, id, secretText
 * and servicePrincipalNames onto ClientId, ObjectId, ClientSecret and ServicePrincipalNames;
 * TenantId, GroupId and FederationUrl have no key attribute. Assigning ServicePrincipalNames can
 * also set ServicePrincipalObjectId, raising that event before the list's.
 */
using Zalrivio.App.Registration.Tool.Native.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalrivio.App.Registration.Tool.Native.Models
{
    public class UmbrellaAppRegistrationModel : ViewModelBase
    {
        private Guid _tenantId;
        public Guid TenantId
        {
            get { return _tenantId; }
            set
            {
                _tenantId = value; OnPropertyChanged(nameof(TenantId));
            }
        }

        private Guid _clientId;
        [JsonProperty("appId")]
        public Guid ClientId
        {
            get { return _clientId; }
            set
            {
                _clientId = value; OnPropertyChanged(nameof(ClientId));
            }
        }

        private Guid _objectId;
        [JsonProperty("id")]
        public Guid ObjectId
        {
            get { return _objectId; }
            set
            {
                _objectId = value; OnPropertyChanged(nameof(ObjectId));
            }
        }

        private string? _clientSecret;
        [JsonProperty("secretText")]
        public string? ClientSecret
        {
            get { return _clientSecret; }
            set
            {
                // Null is accepted here and is stored and notified like any other value.
                _clientSecret = value; OnPropertyChanged(nameof(ClientSecret));
            }
        }

        private Guid _groupId;

        /// <summary>
        /// Notifies on every set, with no check that the Guid differs from the current one.
        /// </summary>
        public Guid GroupId
        {
            get { return _groupId; }
            set { _groupId = value; OnPropertyChanged(nameof(GroupId)); }
        }

        private string? _federationUrl;
        public string FederationUrl
        {
            get { return _federationUrl; }
            set { _federationUrl = value; OnPropertyChanged(nameof(FederationUrl)); }
        }

        private List<string>? _servicePrincipalNames;
        [JsonProperty("servicePrincipalNames")]
        public List<string>? ServicePrincipalNames
        {
            get { return _servicePrincipalNames; }
            set
            {
                _servicePrincipalNames = value;
                // Only a list with at least one entry changes the object id: ["u"] sets "u", while
                // null or [] leaves it as before; the list itself is stored either way.
                if (_servicePrincipalNames != null && _servicePrincipalNames.Count > 0)
                {
                    ServicePrincipalObjectId = _servicePrincipalNames?.First();
                }
                OnPropertyChanged(nameof(ServicePrincipalNames));
            }
        }

        private string _servicePrincipalObjectId;
        public string? ServicePrincipalObjectId
        {
            get { return _servicePrincipalObjectId; }
            set
            {
                _servicePrincipalObjectId = value;
                OnPropertyChanged(nameof(ServicePrincipalObjectId));
            }
        }
    }
}
