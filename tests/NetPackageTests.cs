/*
 * Packs a JSON string holding non-ASCII text with command 10003, unpacks the same pair back, then
 * checks that changing byte 3 makes unpacking throw.
 */
using System;
using Xunit;

public class NetPackageTests
{
    [Fact]
    public void PackageComesBackWholeAndABadLengthIsRefused()
    {
        byte[] bytes = NetPackage.CombinationPackage("{\"a\":\"比赛\"}", 10003);
        PackageCmd cmd = NetPackage.UnPackage(bytes);
        Assert.Equal(10003, cmd.Cmd);
        Assert.Equal("{\"a\":\"比赛\"}", cmd.Str);

        bytes[3] += 1;
        Assert.Throws<ArgumentException>(() => NetPackage.UnPackage(bytes));
    }
}
