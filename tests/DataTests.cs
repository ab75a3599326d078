/*
 * Checks two readers. The first is GameDataManager's tables, which must give the same numbers
 * under any current culture and null past the last row. The second is the wrapper over a native
 * capture-capabilities response, covering its status, its data and a release that happens once.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;
using Xunit;
using static GooglePlayGames.Native.Cwrapper.CommonErrorStatus;
using static GooglePlayGames.Native.Cwrapper.VideoManager;

public class DataTests
{
    [Fact]
    public void GetEnemyDataReadsTheTableRowsInColumnOrder()
    {
        EngineHost.Reset();
        CultureInfo culture = CultureInfo.CurrentCulture;
        // While GameDataManager loads, the current culture writes decimals with a comma and groups
        // digits with a dot; the fractional values expected below hold only if the tables are read
        // independently of that culture.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        (comma.NumberFormat.NumberDecimalSeparator, comma.NumberFormat.NumberGroupSeparator) = (",", ".");
        CultureInfo.CurrentCulture = comma;
        var data = Play.Make<GameDataManager>("data");
        // Restored before any assert, so only the loading runs under that culture.
        CultureInfo.CurrentCulture = culture;
        EnemyData goblin = data.GetEnemyData(0);
        Assert.Equal(("고블린", "Goblin", "goblin_icon"), (goblin._nameKOREA, goblin._nameUSA, goblin._iconName));
        Assert.Equal((100, 5, 8), (goblin._hp, goblin._attackMin, goblin._enemyAttackMax));
        Assert.Equal((12, 2, 16, 3), (goblin._skillAttackMin, goblin._skillAttackMinLvUp, goblin._skillAttackMax, goblin._skillAttackMaxLvUp));
        Assert.Equal((5f, 0.1f, 1.5f), (goblin._dodgePercent, goblin._earthResist, goblin._criticalDamagePer));
        Assert.Equal((0.05f, 0.1f), (data.GetGaugeSpeedData(0).up, data.GetGaugeSpeedData(0).down));
        Assert.Equal("Troll", data.GetEnemyData(2)._nameUSA);
        Assert.Null(data.GetEnemyData(3));
    }

    [Fact]
    public void CaptureCapabilitiesResponseReadsAndReleasesTheNativeResponse()
    {
        Assert.Null(GetCaptureCapabilitiesResponse.FromPointer(IntPtr.Zero));
        foreach (var status in new[] { ResponseStatus.Valid, ResponseStatus.ErrorInternal })
        {
            var native = new CaptureCapabilitiesResponse { status = status, videoCapabilities = new IntPtr(42) };
            // The response is passed in as a GCHandle pointer to the managed object.
            var response = GetCaptureCapabilitiesResponse.FromPointer(GCHandle.ToIntPtr(GCHandle.Alloc(native)));
            Assert.Equal(status, response.GetStatus());
            // RequestSucceeded must agree with status > 0 for both a success and an error status.
            Assert.Equal(status > 0, response.RequestSucceeded());
            Assert.Equal(new IntPtr(42), response.GetData().SelfPtr().Handle);
            response.Dispose();
            response.Dispose();
            // Two Dispose calls must release the native response only once.
            Assert.Equal(1, native.disposeCount);
        }
    }
}
