using System.Collections.Generic;
using Borealis;

/// <summary>
/// Throttles rat voice lines: one shared clock, a 5 second gap between any lines, a cooldown per
/// line type, and only the nearest rat that is still calling speaks.
/// </summary>
public static class RatSoundManager
{
    private static readonly object lockObj = new object();

    private static float globalTime = 0f;
    /// <summary>
    /// -1000 lets the first request pass both the global and per-type checks right away.
    /// </summary>
    private static float lastSoundPlayedTime = -1000f;
    private static readonly float globalSoundDelay = 5f;

    private static readonly Dictionary<string, float> lastPlayedTime = new Dictionary<string, float>()
    {
        { "Patrol", -1000f },
        { "Attack", -1000f },
        { "BackToPatrol", -1000f }
    };

    private static readonly Dictionary<string, float> soundCooldowns = new Dictionary<string, float>()
    {
        { "Patrol", 30f },
        { "Attack", 20f },
        { "BackToPatrol", 5f }
    };

    private static readonly Dictionary<ulong, float> ratDistances = new Dictionary<ulong, float>();
    private static readonly Dictionary<ulong, float> ratTimes = new Dictionary<ulong, float>();
    private static string currentVoicelineType = "";
    private static ulong currentRatId = 0;

    public static void UpdateRatSound(ulong ratId, float distanceToPlayer, float dt, EnemyStorage enemyStorage, string requestedVoiceline)
    {
        // Every rat shares the static state, so all reads and writes happen under one lock.
        lock (lockObj)
        {
            // Each rat sums its own time from dt, caught up first to the shared clock's last frame
            // (a new rat, or one back from a pause), and the shared clock is the furthest of them,
            // so it gains the frame's time once however many rats call, and goes on when one stops.
            ratTimes.TryGetValue(ratId, out float ratTime);
            ratTimes[ratId] = System.Math.Max(ratTime, globalTime - dt) + dt;
            if (ratTimes[ratId] > globalTime) globalTime = ratTimes[ratId];

            // Check global delay first
            if (globalTime - lastSoundPlayedTime < globalSoundDelay)
                return; // Too soon to play any sound globally

            // Update this rat's distance to the player
            ratDistances[ratId] = distanceToPlayer;

            // Determine which rat is closest
            ulong closestRat = 0;
            // Rats 100 units or more away never win; if none is closer, closestRat stays 0 and a
            // rat whose id is 0 may still speak. A rat that has not called for a second (stopped
            // or destroyed) no longer counts.
            float minDistance = 100f;
            foreach (var kvp in ratDistances)
            {
                if (kvp.Value < minDistance && globalTime - ratTimes[kvp.Key] < 1f)
                {
                    minDistance = kvp.Value;
                    closestRat = kvp.Key;
                }
            }

            // Only the closest rat should be allowed to play sounds
            if (ratId != closestRat)
                return;

            // Now check if the requested voiceline corresponds to the current voiceline type
            if (requestedVoiceline != currentVoicelineType)
            {
                // If the current voiceline type is different from the requested one,
                // allow the new type to play if its cooldown is satisfied
                if (globalTime - lastPlayedTime[requestedVoiceline] >= soundCooldowns[requestedVoiceline])
                {
                    // When the type changes, this rat becomes the current speaker and both the
                    // type and global timestamps reset.
                    PlaySoundByType(enemyStorage, requestedVoiceline);
                    // Update the current voiceline type to the new one
                    currentVoicelineType = requestedVoiceline;
                    // Update the current rat to be this rat
                    currentRatId = ratId;

                    lastPlayedTime[requestedVoiceline] = globalTime;
                    lastSoundPlayedTime = globalTime;
                }
                else
                {
                    // Requested type's cooldown not satisfied, do nothing
                    return;
                }
            }
            else
            {
                // If the voiceline type is the same, just check the cooldown for that type via global logic 
                // (still respects global delay).
                if (globalTime - lastPlayedTime[requestedVoiceline] >= soundCooldowns[requestedVoiceline])
                {
                    PlaySoundByType(enemyStorage, requestedVoiceline);
                    lastPlayedTime[requestedVoiceline] = globalTime;
                    lastSoundPlayedTime = globalTime;
                }
            }
        }
    }

    private static void PlaySoundByType(EnemyStorage enemyStorage, string voicelineType)
    {
        Debug.Log($"[Rat {currentRatId}] Playing {voicelineType} sound.", 97);
        switch (voicelineType)
        {
            case "Patrol":
                enemyStorage.PlayRandomRatPatrolVoiceline();
                break;
            case "Attack":
                enemyStorage.PlayRatAttackVoiceline();
                break;
            case "BackToPatrol":
                enemyStorage.PlayRatBackToPatrolVoiceline();
                break;
        }
    }
}
