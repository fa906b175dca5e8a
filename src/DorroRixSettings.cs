/*
 * Exposes the DorroRixConfig asset, loaded from Resources as "DorroRixConfig_steps" on first
 * access and then cached. If the asset is missing or of another type, the cast gives null and the
 * load is tried again on the next access. loginServer always returns the live server.
 */
using UnityEngine;

/// <summary>
/// 개발서버/라이브서버/게임별 설정등을 포함함.
/// 게임 패러매터 설정데이터에서 Load합니다.
/// </summary>
public class DorroRixSettings
{
    public static DorroRixConfig _config;
    public static DorroRixConfig config
    {
        //lazy instnace
        get
        {
            if (_config == null)
            {
                _config =
                Resources.Load(configFileName) as DorroRixConfig;
            }
            return _config;
        }
    }
    public static string configFileName
    {
        get { return "DorroRixConfig_steps"; }
    }
    public static string releaseServer
    {
        get { return config.live_server; }
    }
    public static string devServer
    {
        get { return config.dev_server; }
    }
    public static string loginServer
    {
        get { return releaseServer; }
    }
}
