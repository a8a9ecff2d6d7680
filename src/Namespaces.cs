namespace PlayMakerProtocol { }
namespace Rewired { }
namespace Zenject { }
