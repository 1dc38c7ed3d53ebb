/*
 * Checks two sound paths. AudioManager gives each configured Sound a source when it activates,
 * then plays or stops that source by name. The audio_play and item_inventory_detect components
 * each play the AudioSource on their own object.
 */
using UnityEngine;
using Xunit;

public class SoundTests : SceneTest
{
    [Fact]
    public void AudioManager_plays_and_stops_a_sound_by_name_with_variance_and_only_warns_on_an_unknown_name()
    {
        var manager = Off("AudioManager").AddComponent<AudioManager>();
        manager.sounds = new[] { new Sound { name = "CountDown", volume = 0.5f, volumeVariance = 0.2f, pitch = 2f, pitchVariance = 0.1f } };
        manager.gameObject.SetActive(true);
        // One frame lets activation run, so sounds[0].source is filled before it is read.
        Host.Frame(0.02f);
        AudioSource source = manager.sounds[0].source;

        manager.Play("CountDown");
        Assert.True(source.isPlaying);
        // Ranges rather than exact values, because variance is set: volume 0.5 is accepted within
        // 0.45–0.55 and pitch 2 within 1.9–2.1.
        Assert.InRange(source.volume, 0.45f, 0.55f);
        Assert.InRange(source.pitch, 1.9f, 2.1f);
        manager.StopPlaying("CountDown");
        Assert.False(source.isPlaying);

        // An unknown name only prints a message, caught through Printed. The known source stays
        // stopped.
        Assert.Contains("Fanfare not found", Printed(() => manager.Play("Fanfare")));
        Assert.Contains("Fanfare not found", Printed(() => manager.StopPlaying("Fanfare")));
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void audio_play_and_an_inventory_item_play_their_own_source()
    {
        global_events_script.static_events = Asset<global_events>();
        var speaker = Off("Speaker");
        var speakerSource = speaker.AddComponent<AudioSource>();
        speaker.AddComponent<audio_play>();
        var item = Off("Item");
        item.AddComponent<Animator>();
        var itemSource = item.AddComponent<AudioSource>();
        item.AddComponent<item_inventory_detect>();
        speaker.SetActive(true);
        item.SetActive(true);
        Host.Frame(0.02f);

        speaker.GetComponent<audio_play>().play_audio();
        Assert.True(speakerSource.isPlaying);
        // Each play call starts only its own object's source, not the other one.
        Assert.False(itemSource.isPlaying);
        item.GetComponent<item_inventory_detect>().play_audio();
        Assert.True(itemSource.isPlaying);
    }
}
