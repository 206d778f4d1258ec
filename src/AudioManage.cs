using UnityEngine;

/// <summary>
/// 音效, named after the clips in Resources/Audio
/// </summary>
public enum Mp3Enum
{
    Audio_约瑟感叹_02,
    Audio_约瑟感叹_03,
    Audio_镇定力食人花,
}

/// <summary>
/// 声音管理
/// </summary>
public class AudioManage : MonoBehaviour
{
    public static AudioManage Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Plays the clip of that Mp3Enum value on the AudioSource numbered source.
    /// </summary>
    public void Play(int index, int source)
    {
        AudioSource audioSource = GetComponentsInChildren<AudioSource>(true)[source];
        audioSource.clip = Resources.Load<AudioClip>("Audio/" + (Mp3Enum)index);
        audioSource.Play();
    }
}
