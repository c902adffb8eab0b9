/*
 * Tests how the message box factory places boxes in a cascade inside a parent rectangle and how it
 * hands back a slot once that slot is released.
 */
using Xunit;

public unsafe class MessageBoxCascadeTests
{
    [Fact]
    public void NextFree_CascadesBoxesAndReusesAReleasedSlot()
    {
        CmxMsgBox.CMsgBoxFactory factory = default;
        CRect parent = new CRect { left = 0, top = 0, right = 200, bottom = 100 };
        CPoint point;

        Assert.Equal(0, Module1.CMsgBoxFactory_NextFree(&factory, &parent, 50, 20, &point));
        // The first slot is centred: (200 - 50) / 2 = 75 and (100 - 20) / 2 = 40; the next slot is
        // offset by 20 on each axis.
        Assert.Equal((75, 40), (point.x, point.y));
        Assert.Equal(1, Module1.CMsgBoxFactory_NextFree(&factory, &parent, 50, 20, &point));
        Assert.Equal((95, 60), (point.x, point.y));

        Module1.CMsgBoxFactory_Release(&factory, 0);
        Assert.Equal(0, Module1.CMsgBoxFactory_NextFree(&factory, &parent, 50, 20, &point));
    }
}
