// Stand-in: namespaces that src/ imports but takes nothing from (Unity's scene management and
// Standard Assets' car scripts). They are compiled into the game's assembly, as an empty
// namespace counts only there.
namespace UnityEngine.SceneManagement { }
namespace UnityStandardAssets.Vehicles.Car { }
