// Stand-in for Unity's KeyCode enum (the codes the game, the engine stand-in and the player name, with Unity's values).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49,
        Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        Less = 60, Greater = 62,
        BackQuote = 96, A = 97,
        S = 115, W = 119, Z = 122,
        UpArrow = 273, DownArrow = 274,
        Mouse0 = 323,
        Mouse6 = 329
    }
}
