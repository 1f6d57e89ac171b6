/*
 * Stores a fixed count of booleans packed into ints, 32 to a word: for a given index, index >> 5
 * picks the word and index & 31 picks the bit inside it.
 */
using System;

namespace Gravity.DataBinding
{
    /// <summary>
    /// A fixed number of bits packed 32 to an int. Indexes outside 0..length-1 throw.
    /// </summary>
    public class BitArraySlim
    {
        readonly int[] words;
        readonly int length;

        public BitArraySlim(int length)
        {
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException("length");
            }
            this.length = length;
            // Rounds up to whole words: a length of 33 gives (33 + 31) / 32 = 2 words, and a
            // length of 0 gives none.
            words = new int[(length + 31) / 32];
        }

        public bool this[int index]
        {
            get
            {
                CheckIndex(index);
                // Index 37, for example, reads word 1 (37 >> 5) and bit 5 (37 & 31).
                return (words[index >> 5] & (1 << (index & 31))) != 0;
            }
            set
            {
                CheckIndex(index);
                if (value)
                {
                    words[index >> 5] |= 1 << (index & 31);
                }
                else
                {
                    words[index >> 5] &= ~(1 << (index & 31));
                }
            }
        }

        public void SetAll(bool value)
        {
            // -1 has all 32 bits set. This also sets the spare bits past length in the last word,
            // but CheckIndex keeps them from ever being read.
            int fill = value ? -1 : 0;
            for (int i = 0; i < words.Length; i++)
            {
                words[i] = fill;
            }
        }

        void CheckIndex(int index)
        {
            if (index < 0 || index >= length)
            {
                throw new ArgumentOutOfRangeException("index");
            }
        }
    }
}
