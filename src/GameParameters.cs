/*
 * Static fields that other code reads and writes: the match winner, user and opponent indices,
 * game mode, and five level factors.
 */
using UnityEngine;

public enum GameMode { Single, Tournament, Training, WarmUp };

public static class GameParameters {

  public static PlayerType GameWinner;
  public static int currentOpponent;
  public static int userIndex = 1;
  public static int opponentIndex = 1;
  public static GameMode gameMode = GameMode.Single;
  public static int[] oppIndex = new int[5];
  public static float[] levelFactor = new float[5]{0.7f,0.9f,1.1f,1.3f,1.5f};
 
}
