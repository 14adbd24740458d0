/*
 * Static court geometry in world units, with the net at z = 0, the User's half at negative z and
 * the Opponent's at positive z. Each Rect's x maps to world X and its y to world Z. The constants
 * build the singles halves, service boxes, narrower hit zones, doubles halves, movement areas and
 * the serve and middle positions. InRect tests a position against any of these rectangles.
 */
using UnityEngine;

public static class TennisCourt
{
	//Lines offsets  X,Z
	public const float vt = 1.0f;
    public const float baseline = 11.9f;
    public const float serviceline = 6.4f;
    public const float singlesideline = 4.115f;
    public const float doublesideline = 5.487f;
    public const float neargrid = 1f;
    public const float fargrid = 16f;
    public const float farside = 8f;
    
    /// <summary>
    /// Example: x from -4.115 to 4.115 and z from -11.9 to 0, the User's singles half.
    /// </summary>
    public static readonly Rect UserField = new Rect(-singlesideline, -baseline, singlesideline*2, baseline);
    public static readonly Rect OpponentField = new Rect(-singlesideline, 0, singlesideline*2, baseline);
    
    public static readonly Rect UserLittleRightField = new Rect(0, -serviceline, singlesideline, serviceline);
    public static readonly Rect UserLittleLeftField = new Rect(-singlesideline, -serviceline, singlesideline, serviceline);
    
    /// <summary>
    /// The Opponent's left and right boxes are mirrored in x against the User's.
    /// </summary>
    public static readonly Rect OpponentLittleRightField = new Rect(-singlesideline, 0, singlesideline, serviceline);
    public static readonly Rect OpponentLittleLeftField = new Rect(0, 0, singlesideline, serviceline);
    
    
    /// <summary>
    /// The User's hit zone keeps the 65% nearest its baseline, z -11.9 to about -4.17. The
    /// Opponent's starts a quarter baseline past the net, z about 2.98 to 11.9.
    /// </summary>
    public static readonly Rect UserFieldForHit = new Rect(-singlesideline, -baseline, singlesideline*2, baseline*0.65f);
    public static readonly Rect OpponentFieldForHit = new Rect(-singlesideline, baseline*0.25f, singlesideline*2, baseline - (baseline*0.25f));
    
    /// <summary>
    /// Service hit zones keep the 30% of each box nearest the service line: z -6.4 to -4.48 for the
    /// User, and 4.48 to 6.4 for the Opponent.
    /// </summary>
    public static readonly Rect UserLittleRightFieldForHit = new Rect(0, -serviceline, singlesideline, serviceline*0.3f);
    public static readonly Rect UserLittleLeftFieldForHit = new Rect(-singlesideline, -serviceline, singlesideline, serviceline*0.3f);
    
    public static readonly Rect OpponentLittleRightFieldForHit = new Rect(-singlesideline, serviceline*0.7f, singlesideline, serviceline*0.3f);
    public static readonly Rect OpponentLittleLeftFieldForHit = new Rect(0, serviceline*0.7f, singlesideline, serviceline*0.3f);
    

    public static readonly Rect UserBigField = new Rect(-doublesideline, -baseline, doublesideline*2, baseline);
    public static readonly Rect OpponentBigField = new Rect(-doublesideline, 0, doublesideline*2, baseline);
    
    /// <summary>
    /// Both areas span x -8 to 8 and stop neargrid short of the net: z -16 to -1 for the User, and
    /// 1 to 16 for the Opponent.
    /// </summary>
    public static readonly Rect UserMovementArea = new Rect(-farside, -fargrid, farside*2, fargrid-neargrid);
    public static readonly Rect OpponentMovementArea = new Rect(-farside, neargrid, farside*2, fargrid-neargrid);
    
    //Угол и позиция для подачи
    //Угол для Котрола клавиши -> нужно поставить в Rigtgh Angle
    public static Vector3 UserInningsPosition = new Vector3(0, 0, baseline*-1);
    public static Vector3 OpponentsInningsPosition = new Vector3(0, 0, baseline);
    //Позиция ракетки в центре своей площадки.
    public static Vector3 UserMiddlePosition = new Vector3(0, 0, (baseline-neargrid)*-1);
    /// <summary>
    /// The middle positions sit neargrid inside each baseline, at z -10.9 and 10.9.
    /// </summary>
    public static Vector3 OpponentMiddlePosition = new Vector3(0, 0, (baseline-neargrid));
    
    public static bool InRect(Rect rect, Vector3 position) {
        // Points on either edge count as inside, and position.y is ignored.
        return (((rect.x<=position.x) && (position.x<=(rect.x+rect.width))) && ((rect.y<=position.z) && (position.z<=(rect.y+rect.height))));
    }
    public static bool InUsersField(Vector3 position){
        return InRect(UserField, position);
    }

    public static bool InOpponentsField(Vector3 position){
        return InRect(OpponentField, position);
    }
}
