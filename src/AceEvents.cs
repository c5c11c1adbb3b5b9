using System;

public static class AceEvents
{
    // MisionInfoTimeSet is raised with the time left (a float) as the sender
    public static EventHandler OnPlayerRespawn, OnGameEnd, OnMissionComplete, MissionInfoDisable, MisionInfoTimeSet;

    public static void playloopsounds(string name, object args)
    {
        if (name == "BG_MUSIC")
        {
            SoundManager.instance.PlayOneShot(SoundManager.Sounds.INGAMEBG);
        }
    }
}
