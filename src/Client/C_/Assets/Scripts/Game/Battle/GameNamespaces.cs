// The namespaces that the battle's files import (using Shared; using Net; using Game.Tutorial; ...): the game's own, whose
// classes are not among this tree's files; declared so that those using lines stand.
namespace Shared { }
namespace Net { }
namespace Game.Dungeon { }
namespace Game.Gacha { }
namespace Game.Tutorial { }
namespace Game.Values { }
