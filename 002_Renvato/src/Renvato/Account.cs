/*
 * Holds the signed-in account as a record of email, token and refresh token, and implements the
 * account command on top of a table that stores the current session. AccountCommand.action reads
 * the parsed arguments and then signs out, signs in, or reports the stored account and its
 * license. AccountData does the reads and writes behind it through the context it is given.
 * Sign-in validates the token before anything is stored, and action turns every failure into a
 * message string. Only the first row of the accounts table is ever read or removed.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.FSharp.Core;
using Argu;
using Renvato;
using LanguagePrimitives = global::Microsoft.FSharp.Core.LanguagePrimitives;

namespace Renvato
{
    /// <summary>
    /// Equality, ordering and hashing all use the three fields. Equality and ordering compare them
    /// ordinally: email first, then jwt, then refresh token. The parameterless constructor and
    /// property setters let Entity Framework build instances from rows.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
    [System.Serializable]
    [CLIMutable]
    public sealed class Account : IEquatable<Account>, IStructuralEquatable, IComparable<Account>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The backing fields are internal, so other code in the assembly, such as action, reads
        /// emailValue directly instead of going through the property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string emailValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string jwtValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string refreshTokenValue;
        /// <summary>
        /// DynamicDependency tells the trimmer to keep every field and property of Account whenever
        /// this constructor is kept.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (Account))]
        public Account(string email, string jwt, string refreshToken)
        {
            this.emailValue = email;
            this.jwtValue = jwt;
            this.refreshTokenValue = refreshToken;
        }

        /// <summary>
        /// Leaves all three fields null until the setters run.
        /// </summary>
        public Account() { }

        /// <summary>
        /// Key makes email the primary key, so the table holds at most one row per email value.
        /// </summary>
        [KeyAttribute()]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
        public string email { [DebuggerNonUserCode] get { return this.emailValue; } [DebuggerNonUserCode] set { this.emailValue = value; } }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
        public string jwt { [DebuggerNonUserCode] get { return this.jwtValue; } [DebuggerNonUserCode] set { this.jwtValue = value; } }

        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
        public string refreshToken { [DebuggerNonUserCode] get { return this.refreshTokenValue; } [DebuggerNonUserCode] set { this.refreshTokenValue = value; } }

        public override string ToString()
        {
            // Formats the whole record with the F# %A specifier, which prints the field names with
            // their values.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Renvato.Account, string>>(new PrintfFormat<FSharpFunc<Renvato.Account, string>, Unit, string, string, Renvato.Account>("%A")).Invoke((Renvato.Account)this);
        }

        /// <summary>
        /// Stops at the first field that differs, with each comparison done by
        /// string.CompareOrdinal, and returns that field's result. A null argument sorts before
        /// this instance. Example: with equal emails and jwts "a" versus "b", the result is
        /// negative and the refresh tokens are never compared.
        /// </summary>
        public int CompareTo(Renvato.Account obj)
        {
            if (this != null)
            {
                if (!((object)obj != null))
                {
                    return 1;
                }
                else
                {
                    int emailCompareResult = string.CompareOrdinal(this.emailValue, obj.emailValue);
                    if (emailCompareResult < 0)
                    {
                        return emailCompareResult;
                    }
                    else if (emailCompareResult > 0)
                    {
                        return emailCompareResult;
                    }
                    else
                    {
                        int jwtCompareResult = string.CompareOrdinal(this.jwtValue, obj.jwtValue);
                        if (jwtCompareResult < 0)
                        {
                            return jwtCompareResult;
                        }
                        else if (jwtCompareResult > 0)
                        {
                            return jwtCompareResult;
                        }
                        else
                        {
                            // With equal email and jwt the refresh token decides the order, and
                            // three equal fields give 0.
                            return string.CompareOrdinal(this.refreshTokenValue, obj.refreshTokenValue);
                        }
                    }
                }
            }
            else
            {
                if ((object)obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// A non-null argument that is not an Account makes the cast throw InvalidCastException. A
        /// null argument passes through and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((Renvato.Account)obj);
        }

        /// <summary>
        /// The comparer argument is ignored; this repeats the ordinal field-by-field comparison of
        /// CompareTo(Account).
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            Renvato.Account objTemp = (Renvato.Account)obj;
            if (this != null)
            {
                if (!((object)((Renvato.Account)obj) != null))
                {
                    return 1;
                }
                else
                {
                    int emailCompareResult = string.CompareOrdinal(this.emailValue, objTemp.emailValue);
                    if (emailCompareResult < 0)
                    {
                        return emailCompareResult;
                    }
                    else if (emailCompareResult > 0)
                    {
                        return emailCompareResult;
                    }
                    else
                    {
                        int jwtCompareResult = string.CompareOrdinal(this.jwtValue, objTemp.jwtValue);
                        if (jwtCompareResult < 0)
                        {
                            return jwtCompareResult;
                        }
                        else if (jwtCompareResult > 0)
                        {
                            return jwtCompareResult;
                        }
                        else
                        {
                            return string.CompareOrdinal(this.refreshTokenValue, objTemp.refreshTokenValue);
                        }
                    }
                }
            }
            else
            {
                if ((object)((Renvato.Account)obj) != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Starts from 0 and mixes in the field hashes in the order refresh token, jwt, email. Each
        /// step adds the same constant, the field's hash (0 for null) and the previous value
        /// shifted left by 6 plus shifted right by 2. The comparer is not used. Equal accounts have
        /// ordinally equal strings and so get equal hashes. String hashes change between runs on
        /// .NET Core, so these values must not be persisted.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var refreshTokenText = this.refreshTokenValue;
                int hashValue = 0;
                int hashRes_1 = -1640531527 + ((refreshTokenText != null) ? ((object)refreshTokenText).GetHashCode() : 0) + ((hashValue << 6) + (hashValue >> 2));
                var jwtText = this.jwtValue;
                int hashRes_2 = -1640531527 + ((jwtText != null) ? ((object)jwtText).GetHashCode() : 0) + ((hashRes_1 << 6) + (hashRes_1 >> 2));
                var emailText = this.emailValue;
                return -1640531527 + ((emailText != null) ? ((object)emailText).GetHashCode() : 0) + ((hashRes_2 << 6) + (hashRes_2 >> 2));
            }
            else
            {
                return 0;
            }
        }

        public override int GetHashCode()
        {
            // GenericEqualityComparer is passed in, but the overload above never uses it.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false for null or any object that is not an Account, and otherwise defers to the
        /// typed overload.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            Renvato.Account other = obj as Renvato.Account;
            if (other != null)
            {
                return this.Equals(other, comp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Compares fields with string.Equals, which is ordinal and case-sensitive, so emails that
        /// differ only in case count as different accounts. comp is not consulted.
        /// </summary>
        public bool Equals(Renvato.Account obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!string.Equals(this.emailValue, obj.emailValue))
                    {
                        return false;
                    }
                    else if (!string.Equals(this.jwtValue, obj.jwtValue))
                    {
                        return false;
                    }
                    else
                    {
                        return string.Equals(this.refreshTokenValue, obj.refreshTokenValue);
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return !((object)obj != null);
            }
        }

        /// <summary>
        /// Same field-by-field check as the overload above, used by IEquatable and by
        /// Equals(object).
        /// </summary>
        public bool Equals(Renvato.Account obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (!string.Equals(this.emailValue, obj.emailValue))
                    {
                        return false;
                    }
                    else if (!string.Equals(this.jwtValue, obj.jwtValue))
                    {
                        return false;
                    }
                    else
                    {
                        return string.Equals(this.refreshTokenValue, obj.refreshTokenValue);
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return !((object)obj != null);
            }
        }

        /// <summary>
        /// The as cast turns a non-Account argument into null, which the typed Equals answers with
        /// false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as Renvato.Account);
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class AccountCommand
    {
        /// <summary>
        /// Every account command works on the shared account context, so changes saved here go to
        /// the same database as the rest of the tool.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
        public static RenvatoDbContext ctx
        {
            get
            {
                return AccountDatabase.AccountContext;
            }
        }

        /// <summary>
        /// Returns the text to print. Exactly one parsed argument selects sign-out or sign-in,
        /// while zero or several arguments show the stored account and its license. Every branch
        /// assigns output, and any exception is replaced by a fixed message, so a string always
        /// comes back.
        /// </summary>
        public static string action(ParseResults<CommandTypes.AccountArgs> options)
        {
            string output = null;
            try
            {
                // Passing None as the source filter collects results from every parse source.
                var optionsList = options.GetAllResults(Microsoft.FSharp.Core.FSharpOption<Argu.ParseSource>.None);
                // True only for a one-element list: a tail exists and that tail has no tail.
                // Example: [Signout] takes this branch, while [] or [Signin; Signout] fall through
                // to the status display.
                if (optionsList.TailOrNull != null && optionsList.TailOrNull.TailOrNull == null)
                {
                    if (optionsList.HeadOrDefault is CommandTypes.AccountArgs._Signout)
                    {
                        var logoutResult = Renvato.AccountData.logout(Renvato.AccountCommand.ctx);
                        // Tag 1 is the Error case of the F# result, and any other tag is Ok. A
                        // logout error text is shown as it is.
                        switch (logoutResult.Tag)
                        {
                            case 1:
                                {
                                    var error = logoutResult.ErrorValue;
                                    output = error;
                                    break;
                                }

                            default:
                                {
                                    var account = logoutResult.ResultValue;
                                    output = "Logged out: " + account.emailValue;
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Any single argument that is not sign-out is cast to Signin. A different
                        // case throws here and ends in the catch below.
                        var email = ((CommandTypes.AccountArgs.Signin)optionsList.HeadOrDefault)._email;
                        var getAccountResult = Renvato.AccountData.getAccount(Renvato.AccountCommand.ctx);
                        // An existing stored account blocks a new sign-in until the user signs
                        // out.
                        switch (getAccountResult.Tag)
                        {
                            case 0:
                                {
                                    var account = getAccountResult.ResultValue;
                                    output = "Account already logged in: " + account.emailValue;
                                    break;
                                }

                            default:
                                {
                                    // resetPassword runs before login. The first two entries of
                                    // login's array are then stored as the jwt and the refresh
                                    // token, in that order.
                                    Api.resetPassword(email);
                                    var loginResult = Renvato.CognitoHelper.login(email);
                                    // setAccount validates the jwt before replacing the stored
                                    // row, and its error text is shown unchanged.
                                    var setAccountResult = Renvato.AccountData.setAccount(loginResult[0], loginResult[1], Renvato.AccountCommand.ctx);
                                    switch (setAccountResult.Tag)
                                    {
                                        case 1:
                                            {
                                                var result = setAccountResult.ErrorValue;
                                                output = result;
                                                break;
                                            }

                                        default:
                                            {
                                                var account = setAccountResult.ResultValue;
                                                output = "Logged in: " + account.emailValue;
                                                break;
                                            }
                                    }

                                    break;
                                }
                        }
                    }
                }
                else
                {
                    // With no stored account, the error message from getAccount becomes the
                    // output.
                    var getAccountResult = Renvato.AccountData.getAccount(Renvato.AccountCommand.ctx);
                    switch (getAccountResult.Tag)
                    {
                        case 1:
                            {
                                output = getAccountResult.ErrorValue;
                                break;
                            }

                        default:
                            {
                                var account = getAccountResult.ResultValue;
                                string accountLabel = StringCache.abe(-388426016);
                                string accountEmail = account.emailValue;
                                string separator = StringCache.abe(-388431556);
                                // The stored jwt goes through validateToken again. An error yields
                                // one fixed license text, and Ok carries an optional license as
                                // Item2.
                                var validateResult = Renvato.CognitoHelper.validateToken(account.jwtValue);
                                string licenseText;
                                switch (validateResult.Tag)
                                {
                                    case 1:
                                        {
                                            licenseText = StringCache.abe(-388427388);
                                            break;
                                        }

                                    default:
                                        {
                                            var licenseOption = validateResult.ResultValue.Item2;
                                            // A null option is the F# None case, meaning the token
                                            // validated but carries no license.
                                            if (licenseOption == null)
                                            {
                                                licenseText = StringCache.abe(-388426156);
                                            }
                                            else
                                            {
                                                var license = licenseOption.Value;
                                                // validUntil is formatted once and used in both of
                                                // the validity texts below.
                                                string validUntilText = license.validUntil.ToString(StringCache.abe(-388426228));
                                                string kindLabel = StringCache.abe(-388426211);
                                                string kind = license.kind;
                                                string validityLabel = StringCache.abe(-388426205);
                                                string validity;
                                                // DateTime.Compare looks only at ticks, so
                                                // validUntil is compared with local time as it is,
                                                // whatever its Kind. A date earlier than now picks
                                                // the first prefix, and any other date picks the
                                                // second.
                                                if (DateTime.Compare(license.validUntil, DateTime.Now) < 0)
                                                {
                                                    validity = string.Concat(StringCache.abe(-388426190), validUntilText);
                                                }
                                                else
                                                {
                                                    validity = string.Concat(StringCache.abe(-388426170), validUntilText);
                                                }

                                                // The parts are joined in order: kind label, kind,
                                                // validity label, validity text.
                                                licenseText = string.Concat(kindLabel, kind, validityLabel, validity);
                                            }

                                            break;
                                        }
                                }

                                // The status line is the account label, email, separator and
                                // license text, in that order.
                                output = string.Concat(accountLabel, accountEmail, separator, licenseText);
                                break;
                            }
                    }
                }
            }

            catch (Exception)
            {
                // Exception details are dropped. Every failure, from a bad cast to a database or
                // token call, produces this same text.
                output = "Unexpected error, please contact customer service";
            }

            return output;
        }
    }

    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class AccountData
    {
        /// <summary>
        /// Reads the first row of the accounts table with no ordering, and reports a missing row as
        /// an Error with a fixed message rather than null. If the table held more than one row,
        /// this query does not fix which one comes back.
        /// </summary>
        public static FSharpResult<Account, string> getAccount(RenvatoDbContext ctx)
        {
            var storedAccount = Queryable.FirstOrDefault(ctx.accounts);
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<object>(storedAccount, null))
            {
                return FSharpResult<Account, string>.NewError("account not logged in");
            }
            else
            {
                Account account = storedAccount;
                return FSharpResult<Account, string>.NewOk(account);
            }
        }

        /// <summary>
        /// Validates the jwt first and returns its error without touching the database. On success
        /// the email comes from the token's Item1, not from the caller, and the new account
        /// replaces the first existing row.
        /// </summary>
        public static FSharpResult<Account, string> setAccount(string jwt, string refreshToken, RenvatoDbContext ctx)
        {
            var validateResult = CognitoHelper.validateToken(jwt);
            switch (validateResult.Tag)
            {
                case 1:
                    {
                        return FSharpResult<Account, string>.NewError(validateResult.ErrorValue);
                    }

                default:
                    {
                        var email = validateResult.ResultValue.Item1;
                        Account account = new Account(email, jwt, refreshToken);
                        // Any failure while finding or removing the previous row is swallowed, so
                        // the add below still runs.
                        try
                        {
                            var account_1 = Queryable.FirstOrDefault(ctx.accounts);
                            ctx.accounts.Remove(account_1);
                        }

                        catch (Exception)
                        {
                        }

                        // This single SaveChanges call writes both the removal and the add, and
                        // any exception it throws reaches the caller.
                        ctx.accounts.Add(account);
                        ctx.SaveChanges();

                        return FSharpResult<Account, string>.NewOk(account);
                    }
            }
        }

        public static FSharpResult<Account, string> logout(RenvatoDbContext ctx)
        {
            // Checks for an account first, so an empty table returns the error and changes
            // nothing.
            var getAccountResult = getAccount(ctx);
            switch (getAccountResult.Tag)
            {
                case 0:
                    {
                        // The row is queried again rather than taken from getAccountResult; both
                        // calls read the first row.
                        var account_1 = Queryable.FirstOrDefault(ctx.accounts);
                        ctx.accounts.Remove(account_1);
                        ctx.SaveChanges();
                        break;
                    }

                default:
                    {
                        break;
                    }
            }

            // On success the caller gets the account that was just deleted, and action uses it to
            // print the email.
            return getAccountResult;
        }
    }
}
