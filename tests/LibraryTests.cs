/*
 * Checks two library helpers: splitting display strings at capital letters, and transform
 * snapshots whose SetFromTransform reports whether a resync changed anything. The assembly
 * attribute turns off parallel test runs, so tests that create GameObjects run one at a time.
 */
using Sabresaurus.SabreCSG;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LibraryTests
{
    [Fact]
    public void ParseDisplayStringSplitsWordsByCase()
    {
        Assert.Equal("Brush Base", StringHelper.ParseDisplayString("BrushBase"));
        // A run of capitals stays whole, so no space is put inside or after CSG.
        Assert.Equal("CSGModel", StringHelper.ParseDisplayString("CSGModel"));
        Assert.Equal("", StringHelper.ParseDisplayString(""));
    }

    [Fact]
    public void TransformDataMarksChangesDirty()
    {
        Engine.Unload();
        var parent = new GameObject("Parent").transform;
        var child = new GameObject("Child").transform;
        child.SetParent(parent);
        var local = new TransformData(child);
        var world = new WorldTransformData(child);

        // A fresh snapshot of an unchanged transform returns false, and a changed one returns
        // true.
        Assert.False(local.SetFromTransform(child));
        child.localRotation = Quaternion.Euler(0f, 90f, 0f);
        Assert.True(local.SetFromTransform(child));
        Assert.Equal(child.localRotation, local.LocalRotation);
        Assert.True(world.SetFromTransform(child));

        new GameObject("Sibling").transform.SetParent(parent);
        child.SetParent(null);
        child.SetParent(parent);
        // Re-parenting after a sibling was added moves the child from index 0 to 1; passing true
        // does not report this, and the plain call after it does.
        Assert.False(local.SetFromTransform(child, true));
        Assert.True(local.SetFromTransform(child));

        parent.localPosition = new Vector3(1f, 2f, 3f);
        // Moving the parent leaves the local snapshot unchanged, while the world snapshot picks up
        // the new position even when true is passed.
        Assert.False(local.SetFromTransform(child));
        Assert.True(world.SetFromTransform(child, true));
        Assert.Equal(new Vector3(1f, 2f, 3f), world.Position);
    }
}
