<%@ Page language="c#" Codebehind="EnterMyBlog.cs" AutoEventWireup="false" Inherits="MelraTor.MyBlog.EnterMyBlog" %>
