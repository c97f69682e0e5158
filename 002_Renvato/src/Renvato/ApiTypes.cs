/*
 * Declares the shapes the API exchanges. These are a three-case authentication result that is
 * generic over the user type, an upload status flag, and plain request bodies with settable
 * properties for unscheduling a suite, setting a schedule interval, attaching notes to a suite,
 * and logging in.
 */
using System;

namespace Renvato
{
    public static class ApiTypes
    {
        /// <summary>
        /// The nested sealed records are the cases of this result: Unknown and Invalid carry no
        /// data, and Valid carries the authenticated user.
        /// </summary>
        public abstract record AuthState<TUser>
        {
            public sealed record Unknown : AuthState<TUser>;

            public sealed record Invalid : AuthState<TUser>;

            public sealed record Valid(TUser Item) : AuthState<TUser>;
        }

        public enum UploadStatus
        {
            Uploaded,
            Local
        }

        public sealed class UnscheduleRequest
        {
            public Guid suiteId { get; set; }
        }

        public sealed class ScheduleRequest
        {
            /// <summary>
            /// The interval handed to the test schedule.
            /// </summary>
            public int interval { get; set; }
        }

        public sealed class NotesRequest
        {
            public Guid suiteId { get; set; }
            public string notes { get; set; }
        }

        public sealed class LoginRequest
        {
            public string username { get; set; }
            public string password { get; set; }
        }
    }
}
