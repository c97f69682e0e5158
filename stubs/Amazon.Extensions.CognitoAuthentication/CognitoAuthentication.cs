// Stands in for the Amazon.Extensions.CognitoAuthentication package (sign-in flows against a Cognito
// user pool), which no registry serves here. Only the members the program calls. It reaches no
// service and holds no key: a started custom sign-in gets a challenge, and no answer and no refresh
// is ever granted, so it never hands out a token.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;

namespace Amazon.Extensions.CognitoAuthentication
{
    public class CognitoUserPool
    {
        public CognitoUserPool(string poolID, string clientID, IAmazonCognitoIdentityProvider provider, string clientSecret = null)
        {
        }
    }

    public class CognitoUserSession
    {
        public CognitoUserSession(string idToken, string accessToken, string refreshToken, DateTime issuedTime, DateTime expirationTime)
        {
        }
    }

    public class AuthFlowResponse
    {
        public string SessionID { get; set; }
        public AuthenticationResultType AuthenticationResult { get; set; }
    }

    public class InitiateRefreshTokenAuthRequest
    {
        public AuthFlowType AuthFlowType { get; set; }
    }

    public class InitiateCustomAuthRequest
    {
        public IDictionary<string, string> AuthParameters { get; set; }
        public IDictionary<string, string> ClientMetadata { get; set; }
    }

    public class RespondToCustomChallengeRequest
    {
        public IDictionary<string, string> ChallengeParameters { get; set; }
        public string SessionID { get; set; }
    }

    public class CognitoUser
    {
        public CognitoUser(string userID, string clientID, CognitoUserPool pool, IAmazonCognitoIdentityProvider provider, string clientSecret = null, string status = null, string username = null, Dictionary<string, string> attributes = null)
        {
        }

        public CognitoUserSession SessionTokens { get; set; }

        public Task<AuthFlowResponse> StartWithCustomAuthAsync(InitiateCustomAuthRequest customRequest)
        {
            return Task.FromResult(new AuthFlowResponse { SessionID = Guid.NewGuid().ToString() });
        }

        public Task<AuthFlowResponse> RespondToCustomAuthAsync(RespondToCustomChallengeRequest challengeRequest)
        {
            return Task.FromResult(new AuthFlowResponse { SessionID = challengeRequest.SessionID });
        }

        public Task<AuthFlowResponse> StartWithRefreshTokenAuthAsync(InitiateRefreshTokenAuthRequest refreshTokenRequest)
        {
            return Task.FromResult(new AuthFlowResponse());
        }
    }
}
