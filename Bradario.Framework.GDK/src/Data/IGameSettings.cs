/*
 * Contract exposing all game settings as one list of key and value entries.
 */
using System.Collections.Generic;

namespace Bradario.Framework.GDK.Data
{
    public interface IGameSettings
    {
        IList<IGameSetting> Items { get; }
    }
}
