/*
 * Turns a string into a code of up to nine letters. encrypt sums the character codes through
 * uniord and reads the 32-digit binary text of that sum from dec2bin as a decimal number. It
 * combines the two values, keeps at most nine digits and maps each digit to a letter. bin2dec
 * always returns 0.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
 public class MDMine : MonoBehaviour {
  public static string encrypt(string str){
   string res =null;
   int c = (int)double.Parse(uniord(str));
   // A sum of 5 gives binary text ending in 101, which parses as the number 101.
   double d=double.Parse(dec2bin(c));
   double decenc =(c+d) * c;
   var xx = decenc+"";
   xx = xx.Replace(".","");
   if(xx.Length>9)
    xx = xx.Substring(0,9);// there is overflow
   for(var i=0;i<(""+xx).Length;i++){
    int elemento = int.Parse(""+xx[i]);
    int xx_ult = int.Parse(""+xx[xx.Length-1]);
    int str_ascii =str[0];
    // This is true only for codes 66 to 78, that is 'B' to 'N'.
    bool mayus = (str_ascii>65 && str_ascii <79)?true:false;
    int mag = mayus?65:97;
    // Digit 3 at i=2 with last digit 4 in uppercase gives 3*2-4+65=67, the letter 'C'.
    var convertido = ( elemento * i - xx_ult +mag);

    if(mayus){
    if(convertido<65)
     convertido = 65+xx_ult;
    else if(convertido>90)
      convertido = 90-xx_ult;
    }else{
     if(convertido<97)
      convertido = 97+xx_ult;
     else if(convertido>122)
      convertido = 122-xx_ult;
    }
    res = res+ Convert.ToChar(convertido);
   }
   return res;
  }
  public static string uniord(string str){
   int s=0;
   for(var i=0;i<(""+str).Length;i++)
   {
    int c = (""+str)[i];
    s+=c;
   }
   return ""+s;
  }
  /// <summary>
  /// Bits run from 31 down to 0, so the result always has 32 characters, including leading zeros.
  /// </summary>
  public static string dec2bin(int c){
   string res=null;
   int k;
   //http://stackoverflow.com/questions/5335444/decimal-to-binary-in-c
   for (k=31;k>=0;k--) 
    if ((c & (1 << k)) != 0) 
     res+="1";
    else
     res+="0";
   return res;
  }
  
  public static double bin2dec(int c){ return 0;
  }

 }
