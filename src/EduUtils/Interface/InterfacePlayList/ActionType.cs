/*
 * Four action kinds; GAME is value 0, so an unset field reads GAME, not NONE.
 */
namespace EduUtils.Interface.InterfacePlayList
{
    public enum ActionType
    {
        GAME, MOVIE, JUMPER, NONE
    }
}
