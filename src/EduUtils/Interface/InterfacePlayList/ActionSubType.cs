/*
 * Six playlist action subtypes; NONE is value 0, so an unset field reads NONE.
 */
namespace EduUtils.Interface.InterfacePlayList
{
    public enum ActionSubType
    {
        NONE, PART, GAME_INTRO, GAME_DIFICULTY, NON_VISUAL, NONE_BLOCKING_OUTRO
    }
}
