/*
 * Records an uninstall event carrying the given version, removes scheduled sensor and test tasks
 * when present, then uploads events for the stored account. Returns the status string "ok" when
 * every step completes, or "error" otherwise.
 */
using System;
using Microsoft.FSharp.Core;

namespace Renvato;

using static State;
using static State.Actions;

public static class UninstallCommand
{
    public static string uninstall(RenvatoDbContext ctx, string version)
    {
        try
        {
            var iid = StoreData.getOrSetIID(ctx);
            store.Dispatch(
                NewAddEvent(
                    new EventAction(
                        new Event(iid, "uninstall", "Sensor script called uninstall.", FSharpOption<object>.Some(new Payload<string>(version)))
                    )
                )
            );

            var sched = TaskSchedule.getScheduledSensors();
            // Unscheduling is attempted only when a sensor schedule was found.
            if (sched != null)
            {
                TaskSchedule.unscheduleSensors();
            }

            var testSched = TaskSchedule.getScheduledTest();
            if (testSched != null)
            {
                TaskSchedule.unscheduleTests();
            }

            var acctRes = AccountData.getAccount(ctx);

            Api.uploadEvents(acctRes, ctx);

            return "ok";
        }
        catch (Exception)
        {
            // Any exception from any step becomes "error", so the remaining steps are skipped and
            // callers never see an exception.
            return "error";
        }
    }
}
