/*
 * Checks two chapter-2 behaviours by calling scene methods directly: only a sand node fades its
 * tile when made the last node, and a follower linked to a tile moves onto it with a particle that
 * a second tap removes.
 */
using UnityEngine;
using Xunit;

public class Chapter2Tests
{
    static float Alpha(string tile)
    {
        return Play.Find(tile).GetComponent<SpriteRenderer>().color.a;
    }

    [Fact]
    public void SandTileFadesOnSetLastNodeOthersStay()
    {
        // The same call on three node kinds; at 1 s the sand tile is mid-fade and by 5 s it is
        // fully gone.
        Play.Run("Chapter2Puzzle --chapter 2", "call SandNode SetLastNode", "call Node SetLastNode", "call EmptyNode SetLastNode", "wait 1");
        Assert.InRange(Alpha("SandTile"), 0.1f, 0.9f);
        Assert.Equal(1, Alpha("Tile"));
        Play.Run(null, "wait 4");
        Assert.Equal(0, Alpha("SandTile"));
        Assert.Equal(1, Alpha("Tile"));
    }

    [Fact]
    public void FollowerLinksAndMovesToTappedTile()
    {
        Play.Run("Chapter2Puzzle --chapter 2", "call particleFollowerManager Test1 Follower", "call particleFollowerManager Test2 Tile", "wait 0.2");
        Assert.Equal(Play.Find("Follower"), Play.Find("Tile").GetComponent<DragAndDrop>().LinkOBJ);
        Assert.NotEqual(Play.Find("Tile").transform.position, Play.Find("Follower").transform.position);
        Play.Run(null, "wait 2");
        Assert.Equal(Play.Find("Tile").transform.position, Play.Find("Follower").transform.position);
        Assert.NotNull(Play.Find("Particle"));
        Play.Run(null, "call particleFollowerManager Test2 Tile");
        Assert.Null(Play.Find("Particle"));
    }
}
