/*
 * Runs lsblk once, when the type is first used, and reduces the first accepted block device to a
 * (model, removable) pair in RootDiskInfo. A second holder builds the Cognito objects: a
 * Base64-decoded key, an identity-provider client for the US West 2 region, and a user pool. Both
 * do all their work in static constructors, so every field is fixed after first access. Any
 * exception that escapes a static constructor leaves its type unusable.
 */
using System;
using Amazon;
using Amazon.CognitoIdentityProvider;
using Amazon.Extensions.CognitoAuthentication;
using Amazon.Runtime;

internal static class DiskInfoLoader {
    static DiskInfoLoader() {
        try {
        // -J makes lsblk print JSON and --output-all asks for every column; a failure here or in
        // the next two steps drops into the catch.
        ProcessOutput = Renvato.ProcessHelper.run("lsblk", "-J --output-all");
        JsonSettings = FSharp.Json.JsonConfig.create(null, null, null, null, Microsoft.FSharp.Core.FSharpOption<bool>.Some(true), null);
        DiskRecord = FSharp.Json.Json.deserializeEx<Renvato.DiskLinux.ObjectRecord>(Renvato.DiskLinux.JsonSettings, Renvato.DiskLinux.ProcessOutput);
        // Keeps only the devices that the BlockDeviceFilter predicate accepts; an empty result
        // leads to the same defaults as a failed lsblk.
        BlockDevices = Microsoft.FSharp.Collections.ArrayModule.Filter<Renvato.DiskLinux.blockDeviceParent>(Renvato.DiskLinux.BlockDeviceFilter.Instance, Renvato.DiskLinux.DiskRecord.blockdevices);
        } catch (Exception) {
            // lsblk missing or its output unreadable: no block device, so the model falls back to
            // "" and removable to true below.
            BlockDevices = new Renvato.DiskLinux.blockDeviceParent[0];
        }
        // TryHead gives None, which is null at runtime, for an empty array; the null checks below
        // rely on that.
        FirstBlockDevice = Microsoft.FSharp.Collections.ArrayModule.TryHead<Renvato.DiskLinux.blockDeviceParent>(Renvato.DiskLinux.BlockDevices);
        string model;
        if (Renvato.DiskLinux.FirstBlockDevice != null) {
            var modelOption = Renvato.DiskLinux.FirstBlockDevice.Value.model;
            if (modelOption != null) {
                // Underscores become spaces, so a model reported as ABC_SSD_1TB becomes "ABC SSD
                // 1TB".
                model = modelOption.Value.Replace('_', ' ');
            } else {
                model = "";
            }
        } else {
            model = "";
        }
        // Takes the same first element as FirstBlockDevice, so the model and the removable flag
        // describe one device.
        RootBlockDevice = Microsoft.FSharp.Collections.ArrayModule.TryHead<Renvato.DiskLinux.blockDeviceParent>(Renvato.DiskLinux.BlockDevices);
        bool removable;
        if (Renvato.DiskLinux.RootBlockDevice != null)
            removable = Renvato.DiskLinux.RootBlockDevice.Value.rm;
        else
            removable = true;
        // For example ("ABC SSD 1TB", false) for a fixed disk, or ("", true) when no device was
        // found.
        RootDiskInfo = new Tuple<string, bool>(model, removable);
    }

    internal static readonly Renvato.DiskLinux.ObjectRecord DiskRecord;
    internal static readonly Renvato.DiskLinux.blockDeviceParent[] BlockDevices;
    internal static readonly Microsoft.FSharp.Core.FSharpOption<Renvato.DiskLinux.blockDeviceParent> FirstBlockDevice, RootBlockDevice;
    internal static readonly Tuple<string, bool> RootDiskInfo;
    internal static readonly string ProcessOutput;
    internal static readonly FSharp.Json.JsonConfig JsonSettings;
}

internal static class CognitoClientHolder  {
    static CognitoClientHolder()  {
        // Six substrings are removed from a cached string before Base64 decoding; if what remains
        // is not valid Base64, FromBase64String throws and this initializer fails.
        ClientKeyBytes = Convert.FromBase64String(StringCache.abe(-388429896).Replace(StringCache.abe(-388431447), string.Empty).Replace(StringCache.abe(-388431421), string.Empty).Replace(StringCache.abe(-388431385), string.Empty).Replace(StringCache.abe(-388431612), string.Empty).Replace(StringCache.abe(-388431577), string.Empty).Replace(StringCache.abe(-388431556), string.Empty));
        CognitoClient = new AmazonCognitoIdentityProviderClient(new AnonymousAWSCredentials(), RegionEndpoint.USWest2);
        // The pool is built on Renvato.CognitoHelper.provider, not on CognitoClient; passing a
        // null client secret means no secret hash is sent.
        UserPool = new CognitoUserPool(StringCache.abe(-388431564), StringCache.abe(-388431534), Renvato.CognitoHelper.provider, null);
    }

    internal static readonly byte[] ClientKeyBytes;
    internal static readonly AmazonCognitoIdentityProviderClient CognitoClient;
    internal static readonly CognitoUserPool UserPool;
    // Set by CognitoHelper's static constructor: touching it runs the initializer above first.
    internal static int Initial;
}
