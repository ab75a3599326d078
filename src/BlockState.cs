/// <summary>
/// 블록 상태. 값은 데이터 테이블(Random_Data_Tbl)의 숫자와 같다.
/// </summary>
public enum BlockState : byte
{
    Devil = 1,
    Normal1 = 2,
    Normal2 = 3,
    Normal3 = 4,
    Angel = 5,
    // 피버와 악마 처치 후에만 나온다.
    Gold = 6,
}
