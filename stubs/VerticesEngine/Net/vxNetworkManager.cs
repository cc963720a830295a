// Stand-in for the VerticesEngine game engine: networking, offline only (no game server here).
using System;
using System.Collections.Generic;

namespace VerticesEngine.Net
{
    public enum vxEnumNetworkPlayerStatus { None, InLobby, Ready, InGame }

    public class vxNetPlayerInfo
    {
        public string ID { get; set; } = "";
        public string UserName { get; set; } = "";
        public vxEnumNetworkPlayerStatus Status { get; set; }
    }

    public class vxNetPlayerManager
    {
        public Dictionary<string, vxNetPlayerInfo> Players { get; } = new Dictionary<string, vxNetPlayerInfo>();
    }

    /// <summary>The client of a session; with no server it is never connected.</summary>
    public class vxNetworkClient
    {
        public vxNetPlayerManager PlayerManager { get; } = new vxNetPlayerManager();
        public vxNetPlayerInfo PlayerState { get; } = new vxNetPlayerInfo();
        public vxEnumNetworkPlayerRole PlayerNetworkRole => vxEnumNetworkPlayerRole.Client;
        public bool IsMatchRunning => false;
    }

    public static class vxNetworkManager
    {
        public static vxNetworkClient Client { get; } = new vxNetworkClient();
    }
}

namespace VerticesEngine.Net.Events
{
    public class vxNetClientEventDisconnected : EventArgs
    {
        public string Reason { get; }
        public vxNetClientEventDisconnected(string reason) { Reason = reason; }
    }

    public class vxNetClientEventPlayerDisconnected : EventArgs
    {
        public Net.vxNetPlayerInfo DisconnectedPlayer { get; }
        public vxNetClientEventPlayerDisconnected(Net.vxNetPlayerInfo player) { DisconnectedPlayer = player; }
    }
}
