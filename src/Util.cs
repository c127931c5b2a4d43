/*
 * Shared grid helpers: a direction type, one-tile moves along a direction, reversing a direction,
 * a box overlap test between sprites, and applying a tile test or action to the neighbouring tile.
 */
using System;

namespace GDIPac
{
    public enum Direction { North, South, East, West, None }

    public class Util
    {

        public delegate void TileActingDelgateV(int x, int y);
        public delegate bool TileActingDelgateB(int x, int y);
        public static Random random = new Random();

        public static int GetAdjacentX(int x, Direction direction)
        {
            // West and East shift x by one; any other direction, including None, leaves x
            // unchanged, so x 5 going West gives 4.
            return direction == Direction.West ? x - 1 : direction == Direction.East ? x + 1 : x;
        }
        public static int GetAdjacentY(int y, Direction direction)
        {
            // North decreases y because rows grow downward, matching DrawAt's pixel layout.
            return direction == Direction.North ? y - 1 : direction == Direction.South ? y + 1 : y;
        }
        public static Direction GetReverseDirection(Direction direction)
        {
            // None, or any other value, reverses to None.
            return direction == Direction.North ? Direction.South : direction == Direction.South ? Direction.North : direction == Direction.East ? Direction.West : direction == Direction.West ? Direction.East : Direction.None;
        }
        public static bool IsCollision(Sprite s1, Sprite s2)
        {
            // Two sprites overlap when both axis distances are under 14 pixels: offsets of 10 and
            // 13 collide, but 14 on either axis does not.
            if (Math.Abs(s1.PixelsX - s2.PixelsX) < 14 && Math.Abs(s1.PixelsY - s2.PixelsY) < 14)
                return true;
            else
                return false;
        }
        public static void ApplyAdjacentV(TileActingDelgateV tileActingDelegate, int x, int y, Direction direction)
        {
            // Runs the delegate on the tile one step from (x, y) in the given direction; with None
            // it runs on (x, y) itself.
            tileActingDelegate(GetAdjacentX(x, direction), GetAdjacentY(y, direction));
        }
        public static bool ApplyAdjacentB(TileActingDelgateB tileActingDelegate, int x, int y, Direction direction)
        {
            return tileActingDelegate(GetAdjacentX(x, direction), GetAdjacentY(y, direction));
        }
    }
}
