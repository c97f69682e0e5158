/*
 * Handles Cognito sign-in and token upkeep. login runs a custom-challenge flow that returns an ID
 * token and a refresh token. refreshTokensIfNeeded trades a refresh token for a new ID token once
 * the current token's exp claim has passed. validateToken checks an ID token's RSA signature and
 * lifetime, then reads its email and licence claims into a License record. decodeTokenField and
 * convertTimeStamp are the shared helpers: one pulls a claim out of an unverified JWT payload, the
 * other turns a Unix-seconds string into a DateTime. Each Cognito call is an F# async computation
 * built from the nested Delay, Bind, ToAsync and Return function classes and run synchronously,
 * with client, pool and key bytes read from CognitoClientHolder on each access.
 */
namespace Renvato
{
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class CognitoHelper
  {
    /// <summary>
    /// Turns an optional Unix-seconds string into a DateTime. None, a non-integer such as "1.5" or
    /// "abc", and a negative number all fall back to the current local time from DateTime.Now, so
    /// callers cannot tell a fallback from a real stamp. Example: "86400" parses to 86400 and
    /// yields the epoch plus one day.
    /// </summary>
    public static global::System.DateTime convertTimeStamp(global::Microsoft.FSharp.Core.FSharpOption<string> unixTimestampStr)
    {
      // FSharpOption represents None as null, so this null test is the None case and the else
      // branch is the missing-claim fallback.
      if (unixTimestampStr != null)
      {
        global::Microsoft.FSharp.Core.FSharpOption<string> _ = unixTimestampStr;
        string unixTimestamp = _.Value;
        long unixTime;
        // TryParse accepts only whole numbers in the long range, and the >= 0 test sends stamps
        // before the epoch to the fallback too. Zero itself is kept and gives the epoch exactly.
        if (global::System.Int64.TryParse(unixTimestamp, out unixTime) && unixTime >= 0)
        {
          long t = unixTime;
          // The epoch is built with Kind Utc, so a parsed stamp comes back as a UTC time while
          // both fallbacks are local times.
          global::System.DateTime dtDateTime = new global::System.DateTime(1970, 1, 1, 0, 0, 0, global::System.DateTimeKind.Utc);
          // AddSeconds throws ArgumentOutOfRangeException when the result would pass
          // DateTime.MaxValue. A very large stamp such as 253402300800 therefore leaves this
          // method as an exception instead of falling back.
          return dtDateTime.AddSeconds(t);
        }
        else
          return global::System.DateTime.Now;
      }
      else
        return global::System.DateTime.Now;
    }

    /// <summary>
    /// Reads one claim from a JWT payload without checking signature or lifetime. It returns the
    /// claim value's ToString text, or None when the payload has no such key or the value cannot be
    /// turned into text.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpOption<string> decodeTokenField(string token, string field)
    {
      global::System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler tokenHandler = new global::System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler();
      // ReadJwtToken sits outside the try, so a string that is not a well-formed JWT throws out of
      // this method instead of giving None; refreshTokensIfNeeded and validateToken both rely on
      // their own catch for that case.
      global::System.IdentityModel.Tokens.Jwt.JwtSecurityToken tokenS = tokenHandler.ReadJwtToken(token);
      global::Microsoft.FSharp.Core.FSharpOption<string> result;
      try
      {
        // Payload is a dictionary from claim name to value. Its indexer throws
        // KeyNotFoundException for a missing claim and a null value makes ToString throw, and both
        // land in the catch below. A numeric claim such as exp comes back as its decimal digits,
        // which refreshTokensIfNeeded then parses.
        result = global::Microsoft.FSharp.Core.FSharpOption<string>.Some(tokenS.Payload[field].ToString());
      }
      catch (global::System.Exception _object)
      {
        // A non-Exception throw is unwrapped before the cast. The exception itself is then
        // dropped, so every failure here becomes None with no reason kept.
        object ex = (_object is global::System.Runtime.CompilerServices.RuntimeWrappedException ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)_object).WrappedException : _object);
        global::System.Exception _1 = (global::System.Exception)ex;
        result = null;
      }

      return result;
    }

    /// <summary>
    /// Returns [idToken, refreshToken]. The inputs come back unchanged while the token is live, and
    /// a refreshed pair comes back when exp has passed or force is set. Two empty strings come back
    /// when Cognito grants nothing or any step throws. Example: with exp 1000, a clock reading of
    /// 1001 refreshes, while a reading of exactly 1000 keeps the old pair, because the test is
    /// strictly greater.
    /// </summary>
    public static string[] refreshTokensIfNeeded(string email, string jwt, string refreshToken, bool force)
    {
      global::System.DateTime now = default(global::System.DateTime);
      string[] result;
      try
      {
        global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse authResponse;
        // exp is read from the unverified payload. A token without exp gives None and so exp 0,
        // which makes any current clock reading pass the expiry test and forces a refresh.
        global::Microsoft.FSharp.Core.FSharpOption<string> exp_str = global::Renvato.CognitoHelper.decodeTokenField(jwt, "exp");
        global::Microsoft.FSharp.Core.FSharpOption<string> _ = exp_str;
        // ParseInt64 throws on text that is not an integer, and that throw ends in the catch at
        // the bottom, returning two empty strings.
        long exp = !object.ReferenceEquals(_, null) ? global::Microsoft.FSharp.Core.LanguagePrimitives.ParseInt64(_.Value) : 0L;
        // The local clock is turned into whole Unix seconds through DateTimeOffset, which accounts
        // for the local offset, so the comparison with exp is in UTC seconds.
        if (((long)new global::System.DateTimeOffset(global::System.DateTime.Now).ToUnixTimeSeconds()) > exp || force)
        {
          // The CognitoUser is bound to the pool and provider read from CognitoClientHolder; the
          // remaining optional constructor arguments are null.
          global::Amazon.Extensions.CognitoAuthentication.CognitoUser user = new global::Amazon.Extensions.CognitoAuthentication.CognitoUser(email, "YOUR_COGNITO_APP_CLIENT_ID", global::Renvato.CognitoHelper.userPool, (global::Amazon.CognitoIdentityProvider.IAmazonCognitoIdentityProvider)global::Renvato.CognitoHelper.provider, (string)null, (string)null, (string)null, (global::System.Collections.Generic.Dictionary<string, string>)null);
          global::Amazon.Extensions.CognitoAuthentication.CognitoUser _1 = user;
          string idToken = jwt;
          string accessToken = string.Empty;
          string refreshToken_1 = refreshToken;
          global::System.DateTime today = now;
          // The one-hour session expiry below is measured from this reading of the clock.
          now = global::System.DateTime.Now;
          // StartWithRefreshTokenAuthAsync takes the refresh token from SessionTokens, so the
          // session must be set before the request runs. The old jwt fills the ID-token slot and
          // the access token is empty.
          _1.SessionTokens = new global::Amazon.Extensions.CognitoAuthentication.CognitoUserSession(idToken, accessToken, refreshToken_1, today, now.AddHours((double)1));
          global::Amazon.Extensions.CognitoAuthentication.InitiateRefreshTokenAuthRequest refreshAuthRequest = new global::Amazon.Extensions.CognitoAuthentication.InitiateRefreshTokenAuthRequest();
          // REFRESH_TOKEN_AUTH selects the flow that exchanges the refresh token for new tokens
          // without a password.
          refreshAuthRequest.@AuthFlowType = global::Amazon.CognitoIdentityProvider.AuthFlowType.REFRESH_TOKEN_AUTH;
          // Delay keeps the SDK call from starting while the computation is built;
          // RefreshAuthDelay.Invoke makes the call only once RunSynchronously starts it.
          global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> a = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>>)new global::Renvato.CognitoHelper.RefreshAuthDelay(user, refreshAuthRequest));
          // RunSynchronously blocks this thread until Cognito answers, with no timeout and no
          // cancellation token. A service error surfaces here as an exception and is handled by
          // the catch below.
          authResponse = global::Microsoft.FSharp.Control.FSharpAsync.RunSynchronously<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>)a, (global::Microsoft.FSharp.Core.FSharpOption<int>)null, (global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>)null);
          // A response without AuthenticationResult means no tokens were granted, and that is
          // reported with the same two empty strings as an exception.
          if (object.ReferenceEquals(authResponse.AuthenticationResult, null))
            result = new string[]
            {
              string.Empty,
              string.Empty
            };
          else
          {
            string _2 = authResponse.AuthenticationResult.RefreshToken;
            // When the response carries no new refresh token, the caller's token is kept, so the
            // second element is null only if the input was.
            string refreshToken_2 = ((_2 != null) ? _2 : refreshToken);
            result = new string[]
            {
              authResponse.AuthenticationResult.IdToken,
              refreshToken_2
            };
          }
        }
        else
          result = new string[]
          {
            jwt,
            refreshToken
          };
      }
      catch (global::System.Exception _object)
      {
        // Any exception, whether from decoding, parsing or the Cognito call, is swallowed here and
        // reported as two empty strings, the same shape as a refused refresh.
        object ex = (_object is global::System.Runtime.CompilerServices.RuntimeWrappedException ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)_object).WrappedException : _object);
        global::System.Exception _1 = (global::System.Exception)ex;
        result = new string[]
        {
          string.Empty,
          string.Empty
        };
      }

      return result;
    }

    /// <summary>
    /// Signs in with the pool's custom flow: the pool answers with a challenge, whose answer is the
    /// code that Api.resetPassword had mailed, read from the console. Returns the ID token and the
    /// refresh token, or two empty strings when the pool grants none.
    /// </summary>
    public static string[] login(string email)
    {
      // The app client is the cognitoClientId literal. Unlike refreshTokensIfNeeded, this method
      // has no try, so service exceptions and a response without a session reach the caller.
      global::Amazon.Extensions.CognitoAuthentication.CognitoUser user = new global::Amazon.Extensions.CognitoAuthentication.CognitoUser(email, global::Renvato.CognitoHelper.cognitoClientId, global::Renvato.CognitoHelper.userPool, (global::Amazon.CognitoIdentityProvider.IAmazonCognitoIdentityProvider)global::Renvato.CognitoHelper.provider, (string)null, (string)null, (string)null, (global::System.Collections.Generic.Dictionary<string, string>)null);
      global::Amazon.Extensions.CognitoAuthentication.InitiateCustomAuthRequest initiateAuthRequest = new global::Amazon.Extensions.CognitoAuthentication.InitiateCustomAuthRequest();
      // The custom flow starts with USERNAME alone and no password, and the ClientMetadata map
      // sent with it is empty but not null.
      initiateAuthRequest.AuthParameters = new global::System.Collections.Generic.Dictionary<string, string> { { "USERNAME", email } };
      initiateAuthRequest.ClientMetadata = new global::System.Collections.Generic.Dictionary<string, string>();
      // Blocks until the pool answers the start request. Its SessionID is needed for the answer
      // below, so this call must finish before the response request is built.
      global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse authResponse = global::Microsoft.FSharp.Control.FSharpAsync.RunSynchronously<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>>)new global::Renvato.CognitoHelper.InitiateCustomAuthDelay(user, initiateAuthRequest)), (global::Microsoft.FSharp.Core.FSharpOption<int>)null, (global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>)null);
      // The prompt has no newline, so the code is typed on the same line, and ReadLine below waits
      // for it.
      global::System.Console.Write("Code: ");
      global::Amazon.Extensions.CognitoAuthentication.RespondToCustomChallengeRequest respondAuthRequest = new global::Amazon.Extensions.CognitoAuthentication.RespondToCustomChallengeRequest();
      // ANSWER carries the typed text exactly as entered, with no trimming, and USERNAME repeats
      // the email that started the flow.
      respondAuthRequest.ChallengeParameters = new global::System.Collections.Generic.Dictionary<string, string> { { "USERNAME", email }, { "ANSWER", global::System.Console.ReadLine() } };
      // The session returned by the start call ties this answer to the challenge the pool issued
      // for that attempt.
      respondAuthRequest.SessionID = authResponse.SessionID;
      // Second blocking call, made through CustomChallengeDelay. The typed code is sent only now,
      // after ReadLine has returned.
      global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse challengeResponse = global::Microsoft.FSharp.Control.FSharpAsync.RunSynchronously<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>>)new global::Renvato.CognitoHelper.CustomChallengeDelay(user, respondAuthRequest)), (global::Microsoft.FSharp.Core.FSharpOption<int>)null, (global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>)null);
      if (object.ReferenceEquals(challengeResponse.AuthenticationResult, null))
        return new string[]
        {
          string.Empty,
          string.Empty
        };
      else
        return new string[]
        {
          challengeResponse.AuthenticationResult.IdToken,
          challengeResponse.AuthenticationResult.RefreshToken
        };
    }

    /// <summary>
    /// Checks the token's signature against pubKey and its lifetime. Ok carries the token's email
    /// and its licence, None when the token names no licence kind; Error carries the reason.
    /// </summary>
    public static global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpOption<global::Renvato.CognitoHelper.License>>, string> validateToken(string jwt)
    {
      try
      {
        // A new RSA object is built on each call from the DER bytes in pubKey.
        // ImportSubjectPublicKeyInfo throws on bytes that are not a SubjectPublicKeyInfo
        // structure, and the catch turns that into Error.
        global::System.Security.Cryptography.RSA rsa = global::System.Security.Cryptography.RSA.Create();
        rsa.ImportSubjectPublicKeyInfo(global::Renvato.CognitoHelper.pubKey, out _);
        global::Microsoft.IdentityModel.Tokens.TokenValidationParameters parameters = new global::Microsoft.IdentityModel.Tokens.TokenValidationParameters();
        parameters.IssuerSigningKey = new global::Microsoft.IdentityModel.Tokens.RsaSecurityKey(rsa);
        // With issuer and audience checks off, ValidateToken still checks the signature against
        // IssuerSigningKey and, by its defaults, the token lifetime.
        parameters.ValidateIssuer = false;
        parameters.ValidateAudience = false;
        // ValidateToken throws on a bad signature or an expired token, and the exception message
        // becomes the Error text. The principal and validated token it outputs are discarded.
        new global::System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler().ValidateToken(jwt, parameters, out _);
        // Claims are read again from the raw payload. A token with no email claim makes .Value on
        // None throw, so it also ends as Error.
        string email = global::Renvato.CognitoHelper.decodeTokenField(jwt, "email").Value;
        global::Microsoft.FSharp.Core.FSharpOption<string> kind = global::Renvato.CognitoHelper.decodeTokenField(jwt, "custom:license");
        // A licence is built only when custom:license is present. A missing or unparseable
        // custom:license_start or custom:license_end becomes the current local time through
        // convertTimeStamp, so such a licence starts or ends at the moment of validation.
        global::Microsoft.FSharp.Core.FSharpOption<global::Renvato.CognitoHelper.License> license = kind == null ? null : global::Microsoft.FSharp.Core.FSharpOption<global::Renvato.CognitoHelper.License>.Some(new global::Renvato.CognitoHelper.License(kind.Value, global::Renvato.CognitoHelper.convertTimeStamp(global::Renvato.CognitoHelper.decodeTokenField(jwt, "custom:license_start")), global::Renvato.CognitoHelper.convertTimeStamp(global::Renvato.CognitoHelper.decodeTokenField(jwt, "custom:license_end"))));
        return global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpOption<global::Renvato.CognitoHelper.License>>, string>.NewOk(new global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpOption<global::Renvato.CognitoHelper.License>>(email, license));
      }
      catch (global::System.Exception ex)
      {
        // Every failure, from key import to claim reading, is reported only through the
        // exception's message.
        return global::Microsoft.FSharp.Core.FSharpResult<global::System.Tuple<string, global::Microsoft.FSharp.Core.FSharpOption<global::Renvato.CognitoHelper.License>>, string>.NewError(ex.Message);
      }
    }

    /// <summary>
    /// Immutable licence record holding a kind and a validity window. Equality, hashing and
    /// ordering all work on its three fields: kind by ordinal string rules, then start, then
    /// expiry.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    public sealed class License : global::System.IEquatable<global::Renvato.CognitoHelper.License>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Renvato.CognitoHelper.License>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
      /// <summary>
      /// Backing field for licenseType. These three fields are set once by the constructor and only
      /// read afterwards.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal string kind;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::System.DateTime validFrom;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      internal global::System.DateTime validUntil;
      /// <summary>
      /// Stores the arguments as given, with no check that startDate precedes expiryDate or that
      /// licenseType is non-null.
      /// </summary>
      [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Renvato.CognitoHelper.License))]
      public License(string licenseType, global::System.DateTime startDate, global::System.DateTime expiryDate)
      {
        this.kind = licenseType;
        this.validFrom = startDate;
        this.validUntil = expiryDate;
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
      public string licenseType
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.kind;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
      public global::System.DateTime startDate
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.validFrom;
        }
      }

      [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
      public global::System.DateTime expiryDate
      {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return this.validUntil;
        }
      }

      /// <summary>
      /// The F# %+A format prints the record with its field names and values.
      /// </summary>
      public override string ToString()
      {
        global::Renvato.CognitoHelper.License _ = this;
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Renvato.CognitoHelper.License, string>>((global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Renvato.CognitoHelper.License, string>, global::Microsoft.FSharp.Core.Unit, string, string>)new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Renvato.CognitoHelper.License, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Renvato.CognitoHelper.License>("%+A")).Invoke(_);
      }

      /// <summary>
      /// Orders by kind, then startDate, then expiryDate, and only the sign of the result is
      /// meaningful. A null obj sorts before this instance, so the result is 1.
      /// </summary>
      public int CompareTo(global::Renvato.CognitoHelper.License obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            global::System.Collections.IComparer HashIdentity_Structural_Generic = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
            // Ordinal comparison of UTF-16 code units with no culture rules, so "B" (66) sorts
            // before "a" (97). Any nonzero num is returned as it is.
            int num = global::System.String.CompareOrdinal(this.kind, obj.kind);
            if (num < 0)
              return num;
            else if (num > 0)
              return num;
            else
            {
              global::System.Collections.IComparer HashIdentity_Structural_Generic_1 = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
              // DateTime.Compare looks only at ticks, so a Utc and a Local value with the same
              // ticks count as equal here.
              int num_1 = global::System.DateTime.Compare(this.validFrom, obj.validFrom);
              if (num_1 == -1)
                return -1;
              else if (1 == num_1)
                return 1;
              else
              {
                global::System.Collections.IComparer HashIdentity_Structural_Generic_2 = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
                // Expiry is the last tie-breaker, and records equal in all three fields compare as
                // 0, which matches Equals.
                int num_2 = global::System.DateTime.Compare(this.validUntil, obj.validUntil);
                if (num_2 == -1)
                  return -1;
                else if (1 == num_2)
                  return 1;
                else
                  return 0;
              }
            }
          }
          else
            return 1;
        }
        else if (obj != null)
          return -1;
        else
          return 0;
      }

      /// <summary>
      /// obj is cast to License, so a different type throws InvalidCastException, while a null obj
      /// casts to null and sorts first.
      /// </summary>
      public int CompareTo(object obj)
      {
        global::Renvato.CognitoHelper.License _ = this;
        return _.CompareTo((global::Renvato.CognitoHelper.License)obj);
      }

      /// <summary>
      /// Uses the same field order and rules as CompareTo(License), after casting obj, which throws
      /// InvalidCastException for a non-License.
      /// </summary>
      public int CompareTo(object obj, global::System.Collections.IComparer comp)
      {
        global::Renvato.CognitoHelper.License vobj = (global::Renvato.CognitoHelper.License)obj;
        if (this != null)
        {
          if ((global::Renvato.CognitoHelper.License)obj != null)
          {
            int num = global::System.String.CompareOrdinal(this.kind, vobj.kind);
            if (num < 0)
              return num;
            else if (num > 0)
              return num;
            else
            {
              int num_1 = global::System.DateTime.Compare(this.validFrom, vobj.validFrom);
              if (num_1 == -1)
                return -1;
              else if (1 == num_1)
                return 1;
              else
              {
                int num_2 = global::System.DateTime.Compare(this.validUntil, vobj.validUntil);
                if (num_2 == -1)
                  return -1;
                else if (1 == num_2)
                  return 1;
                else
                  return 0;
              }
            }
          }
          else
            return 1;
        }
        else if ((global::Renvato.CognitoHelper.License)obj != null)
          return -1;
        else
          return 0;
      }

      /// <summary>
      /// Mixes the fields in reverse order: validUntil, then validFrom, then kind. Each step adds
      /// the field's hash to the running value shifted left 6 plus the running value shifted right
      /// 2, then adds a fixed constant. On the first step num is 0, so both shift terms are 0 and
      /// num becomes the constant plus validUntil's hash.
      /// </summary>
      public int GetHashCode(global::System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;
          num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.DateTime>(comp, this.validUntil) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.DateTime>(comp, this.validFrom) + ((num << 6) + (num >> 2)));
          string _ = this.kind;
          // A null kind contributes 0 here, which fits Equals, where two null kinds compare equal.
          num = -1640531527 + ((((object)_ != null) ? ((object)_).GetHashCode() : 0) + ((num << 6) + (num >> 2)));
          return num;
        }
        else
          return 0;
      }

      /// <summary>
      /// Delegates to the comparer overload with the F# generic equality comparer, so records that
      /// are equal also hash equal in dictionaries and sets.
      /// </summary>
      public sealed override int GetHashCode()
      {
        global::System.Collections.IEqualityComparer HashIdentity_Structural_Generic = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer;
        return this.GetHashCode(HashIdentity_Structural_Generic);
      }

      /// <summary>
      /// Field-by-field equality: kind by ordinal String.Equals, then both dates by
      /// DateTime.Equals, which compares ticks and ignores Kind. A null obj is unequal to this
      /// instance.
      /// </summary>
      public bool Equals(global::Renvato.CognitoHelper.License obj, global::System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (global::System.String.Equals(this.kind, obj.kind))
            {
              if (global::System.DateTime.Equals(this.validFrom, obj.validFrom))
                return global::System.DateTime.Equals(this.validUntil, obj.validUntil);
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return !(obj != null);
      }

      public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
      {
        // obj is cast with as, so any non-License, including null, gives false instead of
        // throwing.
        return ((this != null) ? ((global::Renvato.CognitoHelper.License)this).Equals(obj as global::Renvato.CognitoHelper.License, comp) : false);
      }

      /// <summary>
      /// Same rules as the comparer overload above; this is the IEquatable entry point that generic
      /// collections call.
      /// </summary>
      public bool Equals(global::Renvato.CognitoHelper.License obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (global::System.String.Equals(this.kind, obj.kind))
            {
              if (global::System.DateTime.Equals(this.validFrom, obj.validFrom))
                return global::System.DateTime.Equals(this.validUntil, obj.validUntil);
              else
                return false;
            }
            else
              return false;
          }
          else
            return false;
        }
        else
          return !(obj != null);
      }

      /// <summary>
      /// Overrides object equality with the same field rules, so two License records built from the
      /// same values are equal even as separate objects.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        return ((this != null) ? ((global::Renvato.CognitoHelper.License)this).Equals(obj as global::Renvato.CognitoHelper.License) : false);
      }
    }

    /// <summary>
    /// Read from the shared CognitoClientHolder on each access; validateToken imports these bytes
    /// as a DER SubjectPublicKeyInfo RSA key.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static byte[] pubKey
    {
      get
      {
        return global::CognitoClientHolder.ClientKeyBytes;
      }
    }

    /// <summary>
    /// The Cognito service client given to every CognitoUser built here, fetched from
    /// CognitoClientHolder on each access.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Amazon.CognitoIdentityProvider.AmazonCognitoIdentityProviderClient provider
    {
      get
      {
        return global::CognitoClientHolder.CognitoClient;
      }
    }

    /// <summary>
    /// The user pool that every CognitoUser built here is bound to, also fetched from
    /// CognitoClientHolder on each use.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    public static global::Amazon.Extensions.CognitoAuthentication.CognitoUserPool userPool
    {
      get
      {
        return global::CognitoClientHolder.UserPool;
      }
    }

    /// <summary>
    /// Function object given to Delay in refreshTokensIfNeeded. It holds the user and request until
    /// the computation starts, then starts the refresh call and binds its result to
    /// RefreshAuthToAsync.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RefreshAuthDelay : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>>
    {
      public global::Amazon.Extensions.CognitoAuthentication.CognitoUser user;
      public global::Amazon.Extensions.CognitoAuthentication.InitiateRefreshTokenAuthRequest refreshAuthRequest;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RefreshAuthDelay(global::Amazon.Extensions.CognitoAuthentication.CognitoUser user, global::Amazon.Extensions.CognitoAuthentication.InitiateRefreshTokenAuthRequest refreshAuthRequest)
      {
        this.user = user;
        this.refreshAuthRequest = refreshAuthRequest;
      }

      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // StartWithRefreshTokenAuthAsync is called only here, when the computation runs. AwaitTask
        // wraps its task, so a faulted task surfaces as an exception from RunSynchronously.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> _ = global::Microsoft.FSharp.Control.FSharpAsync.AwaitTask<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::System.Threading.Tasks.Task<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>)user.StartWithRefreshTokenAuthAsync(refreshAuthRequest));
        global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>> _1 = global::Renvato.CognitoHelper.RefreshAuthToAsync.Instance;
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::Renvato.CognitoHelper.RefreshAuthBind(_, _1));
      }
    }

    /// <summary>
    /// Bind step of the refresh workflow: it runs computation and passes the AuthFlowResponse it
    /// produces to binder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RefreshAuthBind : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> computation;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>> binder;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RefreshAuthBind(global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> ctxt)
      {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Stateless continuation shared through one Instance by every refresh. It wraps the awaited
    /// response in a computation that returns the response unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RefreshAuthToAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RefreshAuthToAsync()
      {
      }

      internal static readonly global::Renvato.CognitoHelper.RefreshAuthToAsync Instance = new global::Renvato.CognitoHelper.RefreshAuthToAsync();
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> Invoke(global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse value)
      {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::Renvato.CognitoHelper.RefreshAuthReturn(value));
      }
    }

    /// <summary>
    /// Holds one response and delivers it as the success result to the waiting continuation, which
    /// ends the refresh workflow.
    /// </summary>
    [global::System.Serializable]
    internal sealed class RefreshAuthReturn : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      public global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse value;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal RefreshAuthReturn(global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse value)
      {
        this.value = value;
      }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> ctxt)
      {
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Answer step of login, built like RefreshAuthDelay. When the computation runs, it calls
    /// RespondToCustomAuthAsync with the request that carries the typed code and the SessionID.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CustomChallengeDelay : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>>
    {
      public global::Amazon.Extensions.CognitoAuthentication.CognitoUser user;
      public global::Amazon.Extensions.CognitoAuthentication.RespondToCustomChallengeRequest respondAuthRequest;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CustomChallengeDelay(global::Amazon.Extensions.CognitoAuthentication.CognitoUser user, global::Amazon.Extensions.CognitoAuthentication.RespondToCustomChallengeRequest respondAuthRequest)
      {
        this.user = user;
        this.respondAuthRequest = respondAuthRequest;
      }

      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // The answer is sent only at this point, when RunSynchronously invokes the delayed
        // function, not when CustomChallengeDelay is created.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> _ = global::Microsoft.FSharp.Control.FSharpAsync.AwaitTask<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::System.Threading.Tasks.Task<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>)user.RespondToCustomAuthAsync(respondAuthRequest));
        global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>> _1 = global::Renvato.CognitoHelper.CustomChallengeToAsync.Instance;
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::Renvato.CognitoHelper.CustomChallengeBind(_, _1));
      }
    }

    /// <summary>
    /// Bind step for the challenge answer: it runs the awaited call and passes its response to
    /// CustomChallengeToAsync.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CustomChallengeBind : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> computation;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>> binder;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CustomChallengeBind(global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> ctxt)
      {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Stateless singleton continuation that returns the challenge response unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CustomChallengeToAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CustomChallengeToAsync()
      {
      }

      internal static readonly global::Renvato.CognitoHelper.CustomChallengeToAsync Instance = new global::Renvato.CognitoHelper.CustomChallengeToAsync();
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> Invoke(global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse value)
      {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::Renvato.CognitoHelper.CustomChallengeReturn(value));
      }
    }

    /// <summary>
    /// Completes the challenge workflow by handing the stored response to the continuation as its
    /// success value.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CustomChallengeReturn : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      public global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse value;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CustomChallengeReturn(global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse value)
      {
        this.value = value;
      }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> ctxt)
      {
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Start step of login. Once run, it calls StartWithCustomAuthAsync with the USERNAME request
    /// and binds the response the same way as the other two workflows.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InitiateCustomAuthDelay : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>>
    {
      public global::Amazon.Extensions.CognitoAuthentication.CognitoUser user;
      public global::Amazon.Extensions.CognitoAuthentication.InitiateCustomAuthRequest initiateAuthRequest;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal InitiateCustomAuthDelay(global::Amazon.Extensions.CognitoAuthentication.CognitoUser user, global::Amazon.Extensions.CognitoAuthentication.InitiateCustomAuthRequest initiateAuthRequest)
      {
        this.user = user;
        this.initiateAuthRequest = initiateAuthRequest;
      }

      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        // The SDK call begins here, not when InitiateCustomAuthDelay is constructed, because
        // RunSynchronously reaches this method through Delay.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> _ = global::Microsoft.FSharp.Control.FSharpAsync.AwaitTask<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::System.Threading.Tasks.Task<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>)user.StartWithCustomAuthAsync(initiateAuthRequest));
        global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>> _1 = global::Renvato.CognitoHelper.InitiateCustomAuthToAsync.Instance;
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::Renvato.CognitoHelper.InitiateCustomAuthBind(_, _1));
      }
    }

    /// <summary>
    /// Bind step for the start call: it passes the awaited response to InitiateCustomAuthToAsync.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InitiateCustomAuthBind : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> computation;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>> binder;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal InitiateCustomAuthBind(global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> ctxt)
      {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Stateless singleton continuation that returns the start response unchanged, so login
    /// receives its SessionID.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InitiateCustomAuthToAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse, global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal InitiateCustomAuthToAsync()
      {
      }

      internal static readonly global::Renvato.CognitoHelper.InitiateCustomAuthToAsync Instance = new global::Renvato.CognitoHelper.InitiateCustomAuthToAsync();
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> Invoke(global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse value)
      {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::Renvato.CognitoHelper.InitiateCustomAuthReturn(value));
      }
    }

    /// <summary>
    /// Finishes the start workflow by handing the stored response to the continuation as its
    /// success value.
    /// </summary>
    [global::System.Serializable]
    internal sealed class InitiateCustomAuthReturn : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      public global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse value;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal InitiateCustomAuthReturn(global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse value)
      {
        this.value = value;
      }

      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse> ctxt)
      {
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Amazon.Extensions.CognitoAuthentication.AuthFlowResponse>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// A compile-time literal, so its text is copied into any code that references it;
    /// validateToken takes its key from pubKey instead.
    /// </summary>
    [global::Microsoft.FSharp.Core.LiteralAttribute]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string pubKeyRaw = "-----BEGIN PUBLIC KEY-----\r\n    MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAzhoAiUXy49Ru93f+q1es\r\n    T3g5inI1IrTlzcj2ps5ik9VfPlj9wmvvoDiXFLH8o/zRJjLep5v+3+0TkWDB0uV2\r\n    kYlgJpUurcXV1ITTehohXHlkx6baGTqUXeWaxq0RTy59ypbi0o1c+f/HfuTd1wiD\r\n    VfS1xp8DWXRTpLBxkbvnH0hH4hklqPfrIhlIrAxH9HpCM+qovvAcyQC2JCzM6aiv\r\n    sfpPdFgAA6vNJoLhEgblMhU4SCEIA9o95deD31QOce2FKcGXV4rXLirb5KB8oJAS\r\n    Lhc4Y4AVce6Udg77dYcXA6E+4UO/6XwxEtJz7iHPQ1iD26uxO1HdqDkoZyfWF7Zl\r\n    NwIDAQAB\r\n    -----END PUBLIC KEY-----";
    /// <summary>
    /// Literal app client ID that login passes when it builds its CognitoUser; as a literal it is
    /// copied into referencing code.
    /// </summary>
    [global::Microsoft.FSharp.Core.LiteralAttribute]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public const string cognitoClientId = "YOUR_COGNITO_APP_CLIENT_ID";
    /// <summary>
    /// Runs once, before any static member of CognitoHelper is first used. It assigns 0 to
    /// CognitoClientHolder.Initial and then reads that value back.
    /// </summary>
    static CognitoHelper()
    {
      global::CognitoClientHolder.Initial = 0;
      _ = global::CognitoClientHolder.Initial;
    }
  }
}
