// Stand-ins for the namespaces the game's scripts import and never use (EasyTouch, SimpleJSON,
// P31RestKit, level and wave packages). Compiled with src/, since an empty namespace does not
// cross assemblies; nothing is declared in them.
namespace EasyTouch { }
namespace SimpleJSON { }
namespace P31RestKit { }
namespace PlayerResponse { }
namespace Wave_DynamicInputs { }
namespace Wave_Constants { }
namespace Assets.Renvenor1.Core { }
namespace Assets.Renvenor1.ExoPlanet.Core { }
namespace Assets._Project.Scripts { }
