/*
 * Declares a delegate taking an encrypt flag and bytes, returning bytes.
 */
using UnityEngine;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames.BasicApi
{
     public delegate byte[] BufferEncrypter(bool encrypt, byte[] data);
}
