// Stand-in for d3dx9.dll: the D3DX math, computed for real (row vectors, matrices of 16 floats row by row).
internal partial class Module
{
    public static unsafe D3DXMATRIX * D3DXMatrixMultiply(D3DXMATRIX* p0, D3DXMATRIX* p1, D3DXMATRIX* p2)
    {
        var product = stackalloc float[16];
        for (var row = 0; row < 4; row++)
        {
            for (var column = 0; column < 4; column++)
            {
                var sum = 0f;
                for (var k = 0; k < 4; k++)
                {
                    sum += ((float*) p1)[row * 4 + k] * ((float*) p2)[k * 4 + column];
                }
                product[row * 4 + column] = sum;
            }
        }
        memcpy(p0, product, 64u);
        return p0;
    }
    // Gauss-Jordan elimination with partial pivoting; null when the matrix has no inverse
    public static unsafe D3DXMATRIX * D3DXMatrixInverse(D3DXMATRIX* p0, float* p1, D3DXMATRIX* p2)
    {
        var work = stackalloc double[32];
        for (var row = 0; row < 4; row++)
        {
            for (var column = 0; column < 4; column++)
            {
                work[row * 8 + column] = ((float*) p2)[row * 4 + column];
                work[row * 8 + 4 + column] = row == column ? 1.0 : 0.0;
            }
        }
        var determinant = 1.0;
        for (var column = 0; column < 4; column++)
        {
            var pivot = column;
            for (var row = column + 1; row < 4; row++)
            {
                if (System.Math.Abs(work[row * 8 + column]) > System.Math.Abs(work[pivot * 8 + column]))
                {
                    pivot = row;
                }
            }
            if (work[pivot * 8 + column] == 0.0)
            {
                return null;
            }
            if (pivot != column)
            {
                determinant = -determinant;
                for (var k = 0; k < 8; k++)
                {
                    var swap = work[pivot * 8 + k];
                    work[pivot * 8 + k] = work[column * 8 + k];
                    work[column * 8 + k] = swap;
                }
            }
            var scale = work[column * 8 + column];
            determinant *= scale;
            for (var k = 0; k < 8; k++)
            {
                work[column * 8 + k] /= scale;
            }
            for (var row = 0; row < 4; row++)
            {
                var factor = work[row * 8 + column];
                if (row != column && factor != 0.0)
                {
                    for (var k = 0; k < 8; k++)
                    {
                        work[row * 8 + k] -= factor * work[column * 8 + k];
                    }
                }
            }
        }
        if (p1 != null)
        {
            *p1 = (float) determinant;
        }
        for (var row = 0; row < 4; row++)
        {
            for (var column = 0; column < 4; column++)
            {
                ((float*) p0)[row * 4 + column] = (float) work[row * 8 + 4 + column];
            }
        }
        return p0;
    }
    public static unsafe D3DXMATRIX * D3DXMatrixPerspectiveFovLH(D3DXMATRIX* p0, float p1, float p2, float p3, float p4)
    {
        var yScale = (float) (1.0 / System.Math.Tan(p1 / 2.0));
        memset(p0, 0, 64u);
        ((float*) p0)[0] = yScale / p2;
        ((float*) p0)[5] = yScale;
        ((float*) p0)[10] = p4 / (p4 - p3);
        ((float*) p0)[11] = 1f;
        ((float*) p0)[14] = -p3 * p4 / (p4 - p3);
        return p0;
    }
    public static unsafe D3DXVECTOR3 * D3DXVec3Normalize(D3DXVECTOR3 * p0, D3DXVECTOR3 * p1)
    {
        var length = D3DXVec3Length(p1);
        if (length == 0f)
        {
            Vector3Ctor(p0, 0f, 0f, 0f);
        }
        else
        {
            Vector3Ctor(p0, *(float *) p1 / length, *(float *) ((nint) p1 + 4) / length, *(float *) ((nint) p1 + 8) / length);
        }
        return p0;
    }
}
