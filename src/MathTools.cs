/*
 * Sort sends an array to an in-place quicksort, Shell sort or heap sort, and all three reorder the
 * caller's array through Swap. MergeSort instead returns a new sorted array that Merge builds.
 * Percent rolls draw from Unity's Random, and the rounding helpers snap a float to a multiple of a
 * divisor. The range builders fill consecutive values, and the random variant only permutes them
 * with swaps, so no value repeats.
 */
using UnityEngine;

public class MathTools
{

    // SORT

    //选取一种排序方式，对数组排序
    //默认为快速排序
    //1.快排/2.希尔排序/3.堆排序
    public static void Sort(int[] numArray, int sortType = 1)
    {
        // A sortType other than 1, 2 or 3 leaves the array untouched.
        switch (sortType)
        {
            case 1:
                QuickSort(numArray, 0, numArray.Length - 1);
            break;
            case 2:
                ShellSort(numArray);
            break;
            case 3:
                HeapSort(numArray);
            break;
        }
    }

    //根据随机数几率，判断一次事件的结果
    public static bool GetResultByPercent(int percent)
    {
        if (percent <= 0) return false;
        // With int arguments Random.Range excludes 100, so the roll is 0..99. For example, percent
        // 30 succeeds on 30 of the 100 values, and 100 or more always succeeds.
        int rDigital = Random.Range(0, 100);
        if (rDigital < percent)
        {
            return true;
        }
        return false;
    }

    //将浮点数转换成整数
    //可获取不带小数部分的整数
    public static int FloatToIntByDivisor(float number, int divisor)
    {
        // Rounds to the nearest multiple of divisor: 17.6 with divisor 5 gives 3.52, which rounds
        // to 4, and 4 times 5 is 20.
        int r = Mathf.RoundToInt(number / divisor) * divisor;
        return r;
    }

    public static int FloorToIntByDivisor(float number, int divisor)
    {
        // Floors instead of rounding: -3 with divisor 5 gives -0.6, which floors to -1, so the
        // result is -5.
        int r = Mathf.FloorToInt(number / divisor) * divisor;
        return r;
    }

    public static float ClampAngleBetweenTwo(float angle, float lower, float upper)
    {
        // Shifts the angle in steps of 90: -100 with bounds 0 and 90 becomes -10, then 80.
        while(angle < lower)
        {
            angle += 90;
        }
        while(angle > upper)
        {
            angle -= 90;
        }
        return angle;
    }

    //根据开始值、长度，给出一个正序列数组
    public static int[] GetArray(int start, int length)
    {
        int[] array = new int[length];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = start + i;
        }
        return array;
    }

    //根据开始值、长度，给出一个无重复随机数的数组
    public static int[] GetNoRepeatRandomArray(int start, int length)
    {
        int[] array = new int[length];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = start + i;
        }
        // Each pass swaps index i with a random index from i on, and swaps only exchange values,
        // so the result is a random permutation of start..start+length-1.
        for (int i = 0; i < array.Length; i++)
        {
            int rIndex = Random.Range(i, array.Length);
            Swap(array, i, rIndex);
        }
        return array;
    }

    private static void QuickSort(int[] numArray, int left, int right) 
    {  
        if (right <= left) return;
        int l = left;
        int r = right;
        // The pivot is the middle element's value. l skips smaller values and r skips larger ones,
        // and when they meet at one index the range splits into left..l and l+1..right.
        int mid = numArray[(left + right) / 2];
        do
        {
            for (; l < right && numArray[l] < mid; l++) { }
            for (; r > left && numArray[r] > mid; r--) { }
            if (l == r) break;
            //比较，如果存在相等的，则直接跳过
            if (numArray[l] == numArray[r])
            {
                r--;
            }
            //交换
            Swap(numArray, l, r);
        } while (true);
        QuickSort(numArray, left, l);
        QuickSort(numArray, l + 1, right);
    }

    /// <summary>
    /// This quicksort uses a stack instead of recursion: index pairs are pushed start then end and
    /// popped end first. numArray[0] is read on the first pass, so the array must not be empty.
    /// </summary>
    public static void QuickSortNoRev(int[] numArray)
    {
        System.Collections.Generic.Stack<int> stack = new System.Collections.Generic.Stack<int>();
        stack.Push(0);
        stack.Push(numArray.Length - 1);
        while (stack.Count > 1) {
            int e = stack.Pop();
            int s = stack.Pop();
            int right = e, left = s;
            // The range's first element is the pivot, and its slot becomes a hole. Values from the
            // right and from the left fill the hole in turn until s meets e, and the pivot is
            // written there.
            int key = numArray[s];
            while (s < e) {
                while (s < e && key <= numArray[e]) {
                    e--;
                }
                if (s < e) {
                    numArray[s] = numArray[e];
                }
                while (s < e && key >= numArray[s]) {
                    s++;
                }
                if (s < e) {
                    numArray[e] = numArray[s];
                }
            }
            numArray[s] = key;
            if (s == e) {
                // Only sub-ranges with at least two elements are pushed, so the loop ends once the
                // stack is drained.
                if (left< s-1) {
                    stack.Push(left);
                    stack.Push(s-1);
                }
                if (right>s+1) {
                    stack.Push(s+1);
                    stack.Push(right);
                }
            }
        }
    }

    private static void ShellSort(int[] numArray) 
    {
        // The gap halves each round (n/2, n/4, ..., 1). The last round is a plain insertion sort,
        // so the array ends fully sorted.
        for (int space = numArray.Length / 2; space > 0; space /= 2) {
            for (int i = space; i < numArray.Length; i++) {
                for (int j = i; j - space >= 0 && numArray[j - space] > numArray[j]; j -= space) {
                    Swap(numArray, j - space, j);
                }
            }
        }
    }   

    private static void HeapSort(int[] numArray) 
    {
        // Builds a max-heap by sifting down every parent, from the last one at n/2-1 back to the
        // root.
        for (int i = numArray.Length / 2 - 1; i >= 0; i--) {
            AdjustHeap(numArray, i, numArray.Length);
        }
        // Moves the current maximum to index i, then sifts the root down over the shrinking prefix
        // 0..i-1, which leaves the array in ascending order.
        for (int i = numArray.Length- 1; i > 0; i--) {
            Swap(numArray, 0, i);
            AdjustHeap(numArray, 0, i);
        }
    }

    private static void AdjustHeap(int[] arr, int i, int length) {
        // The larger child moves up into the hole at each level, and temp is written only once, at
        // the final position.
        int temp = arr[i];    

        for (int k = 2 * i + 1; k < length; k = k * 2 + 1) {
            if (k + 1 < length && arr[k + 1] > arr[k])    
            {                
                k++;            
            }            
            if (arr[k] > temp)    
            {                
                arr[i] = arr[k];                
                i = k;            
            }             
            else
            {                
                break;            
            }
        }
        arr[i] = temp;
    }

    //归并算法 - 分割
    public static int[] MergeSort(int[] array, int left, int right)
    {
        // left and right are inclusive bounds. The input array is only read, and every level
        // returns a new array.
        if (left == right)
        {
            return new int[] { array[left] };
        }

        int mid = (left + right) / 2;
        int[] arrayLeft = MergeSort(array, left, mid);
        int[] arrayRight = MergeSort(array, mid+1, right);
        return Merge(arrayLeft, arrayRight);
    }

    //排序过程
    public static int[] Merge(int[] l, int[] r)
    {
        int[] copyArray = new int[l.Length + r.Length];
        int c = 0;
        int i = 0;
        int j = 0;
        while (i < l.Length && j < r.Length)
        {
            // When two values are equal, the element from r is taken first.
            copyArray[c++] = (l[i] < r[j]) ? l[i++] : r[j++];
        }
        while (i < l.Length)
        {
            copyArray[c++] = l[i++];
        }
        while (j < r.Length)
        {
            copyArray[c++] = r[j++];
        }
        return copyArray;
    }


    //////////////////////////////////
    ////数据交换
    public static void Swap(int[] numArray, int i, int j) 
    {
        int temp = numArray[i];
        numArray[i] = numArray[j];
        numArray[j] = temp;
    }

}
