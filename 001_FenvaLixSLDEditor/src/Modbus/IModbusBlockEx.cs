/*
 * Splits an array of Modbus blocks into consecutive chunks of equal block count, sized so each
 * chunk stays near a byte limit. The limit is judged on the larger of the summed request and
 * summed response byte lengths.
 */
using System.Collections.Generic;
using System.Linq;

namespace FenvaLix.SLDEditor.Modbus
{
    public static class IModbusBlockEx
    {
        private const int PacketMaxSize = 50000;

        public static IEnumerable<IModbusBlock[]> SplitBlockAuto(this IModbusBlock[] blocks, int maxSize = PacketMaxSize)
        {
            var lenReq = blocks.Sum(f => (int)f.GetRequestByteLength());
            var lenResp = blocks.Sum(f => (int)f.GetResponseByteLength());
            var lenTotal = lenReq > lenResp ? lenReq : lenResp;
            // The chunk count is the ceiling of lenTotal / maxSize; for example, 120000 bytes with
            // 50000 gives 3.
            var div = lenTotal / maxSize + (lenTotal % maxSize > 0 ? 1 : 0);
            if (div == 0) div = 1;

            // Blocks per chunk is the ceiling of Length / div, so 10 blocks over 3 chunks gives 4,
            // 4, 2. An empty array yields no chunks.
            var maxCount = blocks.Length / div + (blocks.Length % div > 0 ? 1 : 0);
            for (int i = 0; i < blocks.Length; i += maxCount)
                yield return blocks.Skip(i).Take(maxCount).ToArray();
        }
    }
}
