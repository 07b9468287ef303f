/*
 * Subclass of ProudNet's ProxyInterface that declares no members of its own.
 */
using System;
using UnityEngine;
using Nettention.Proud;
using NettyMessageWriteDelegate = System.Action<Nettention.Proud.Message>;


public class VirtualProxy : ProxyInterface
{
};
