// Stand-in for the PlayMaker visual scripting package: GameMeta imports its namespace and calls nothing of it.
namespace HutongGames.PlayMaker
{
}
