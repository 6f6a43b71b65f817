/*
 * Login platform kinds, numbered zero to two in declared order.
 */
using System;
using Boo.Lang;

[Serializable]
public enum PlatformType
{
    Mobage,
    GamePortal,
    LocalMock,
}
