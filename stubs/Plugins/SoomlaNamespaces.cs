// Stand-in for the Soomla plug-in's profile module and example namespaces: the game's scripts
// import Soomla.Profile and SoomlaExample but use nothing in them.
namespace Soomla.Profile {
	internal class ProfileStandIn {
	}
}

namespace SoomlaExample {
	internal class ExampleStandIn {
	}
}
