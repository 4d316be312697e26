// The kernel stand-in's start-path groups, each through the 008 code that calls them.
using Apl;
using Xunit;

/// <summary>
/// x and y wrap the same KQName buffer a, so their comparison must give 0, while z wraps b, whose
/// "TOOL_B" text must sort after "TOOL_A" and give a negative result.
/// </summary>
public unsafe class StartPathTests
{
    [Fact]
    public void KQNameCopiesCompareByTheirText()
    {
        DBs.KQName* a = (DBs.KQName*)NativeHeap.Alloc(100), b = (DBs.KQName*)NativeHeap.Alloc(100);
        new GString("TOOL_A").ToKQName(a);
        new GString("TOOL_B").ToKQName(b);
        using (GKQName x = new GKQName(a), y = new GKQName(a), z = new GKQName(b))
        {
            Assert.Equal(0, x.CompareTo(y));
            Assert.True(x.CompareTo(z) < 0);
        }
    }

    [Fact]
    public void KStringRoundTripKeepsTheText()
    {
        // The text "Messung 1" is written as ASCII into a 20-byte heap buffer and read back
        // through the GString pointer constructor, which must return the same text.
        KString* ks = (KString*)NativeHeap.Alloc(20);
        new GString("Messung 1").ToAscii(ks);
        Assert.Equal("Messung 1", new GString(ks, false).Value);
    }

    [Fact]
    public void StartPageIsEnteredWhileNotLicensedAndNotLocked()
    {
        Assert.False(GQStartPage.EnterPage());
    }
}
