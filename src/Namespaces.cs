namespace Battle { }
namespace GameMaster { }
