/*
 * Static helpers for match code. They find the User and Opponent Player objects by name, and clamp
 * a position to a court rectangle on the X-Z plane. They also map a PlayerType to its opposite
 * side, its facing rotation and its horizontal control sign, and give a random one-in-n chance.
 */
using UnityEngine;

public class Helpful {
    /// <summary>
    /// Scans every Player found in the scene and returns the first whose object name is exactly
    /// "User"; if none matches it throws instead of returning null.
    /// </summary>
    public static Player FindUser() {
        Object[] players = Object.FindObjectsOfType(typeof(Player));
        for(int i=0;i<players.Length;++i){
            if(players[i].name=="User")//User name of the Player obj
                return (Player)players[i];
        }
        throw new UnityException("Cannot Find User");
    }
    
    public static Player FindOpponent() {
        Object[] players = Object.FindObjectsOfType(typeof(Player));
        for(int i=0;i<players.Length;++i){
            if(players[i].name=="Opponent")//Opponent name of the Opponent Player obj
                return (Player)players[i];
        }
        throw new UnityException("Cannot Find Opponent");
    }
    
    public static Vector3 SetInRect(Rect rect, Vector3 position)
    {
        if (position.x < rect.xMin) position.x = rect.xMin;
        if (position.x > rect.xMax) position.x = rect.xMax;
        // The Rect's y range is compared with position.z, because the court lies on the X-Z plane,
        // and position.y is left untouched.
        if (position.z < rect.yMin) position.z = rect.yMin;
        if (position.z > rect.yMax) position.z = rect.yMax;
        
        return position;
    }
    
    public static PlayerType PlayerVS(PlayerType type)
    {
        if (type == PlayerType.User) return PlayerType.Opponent;
        if (type == PlayerType.Opponent) return PlayerType.User;
        return PlayerType.None;
    }
    
    //XZ-расстояние между p1 и p2.
    public static float XZDist(Vector3 p1, Vector3 p2) {
        // Zeroing y on both local struct copies makes height differences drop out of the distance.
        p1.y = p2.y = 0;
        return (Vector3.Distance(p1, p2));
    }
    
    //Поворот относительно своей стороны
    public static Quaternion PlayerRightAngle(PlayerType type)
    {
        if (type == PlayerType.User) return Quaternion.Euler(0, 0, 0);
        if (type == PlayerType.Opponent) return Quaternion.Euler(0, 180, 0);
        throw new UnityException("PlayerRightAngle Parameter:None. Error");
    }
    
    //Коэффициент для горизонтального управления
    public static float PlayerHorizontalKeySpeedForRightAngle(PlayerType type)
    {
        if (type == PlayerType.User) return 1;
        // The Opponent is rotated 180 degrees, so its horizontal input is flipped; None yields 0.
        if (type == PlayerType.Opponent) return -1;
        return 0;
    }

	public static bool RandFrom(int n)
    {
        // n of 0 returns true at once, with no random draw.
        if (n == 0) return true;
       
        //max возвращается не включительно.
        return Random.Range(0, n) == (n - 1);
    }
}
