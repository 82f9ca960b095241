/*
 * Pairs a user's data with a flag saying whether that user was authorized.
 */
using ItemContainers.Domain.Users;

namespace ItemContainers.Domain.Authorization
{
    public class UserAuthorized
    {
        public UserData UserData { get; set; }

        public bool Authorized { get; set; }
    }
}
