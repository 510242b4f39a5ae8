using Newtonsoft.Json;

namespace Xtream.Client.XtreamConnectionInfo
{
}
