/*
 * Flat user profile with identity and contact fields, organization, role and permission name
 * lists, an active flag, and the provider with its display label.
 */
using System.Collections.Generic;

namespace ItemContainers.Domain.Users
{
    public class UserData
    {
        public int UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string Type { get; set; }
        public string Organization { get; set; }
        public List<string> Roles { get; set; }
        public List<string> Permission { get; set; }
        public bool IsActive { get; set; }
        public string Provider { get; set; }
        public string ProviderLabel { get; set; }
    }
}
